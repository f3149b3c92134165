/*
 * Swaps the radar player icon each frame between normal, red and dead versions. On enable it gives
 * all three the current character's sprites.
 */
using UnityEngine;

public class RadarPlayer : MonoBehaviour {

    public GameObject TorchIcon;
    public GameObject NormalPlayerIcon;
    public GameObject RedPlayerIcon;
    public GameObject DeadPlayerIcon;

    public Sprite[] NormalSprites;
    public Sprite[] RedSprites;
    public Sprite[] DeadSprites;

    void Update()
    {
        if (!GameManager.IsPaused)
        {
            // Red warns when the active torch is within 0.5 of the icon, before RadarScript's 0.16
            // kill distance. Death always shows the dead icon, and nothing changes while the game
            // is paused.
            if (TorchIcon.transform.localPosition.x + 0.5f > transform.localPosition.x && !GameManager.IsDead && TorchIcon.activeSelf)
            {
                NormalPlayerIcon.SetActive(false);
                RedPlayerIcon.SetActive(true);
                DeadPlayerIcon.SetActive(false);
            }
            else if (!GameManager.IsDead)
            {
                NormalPlayerIcon.SetActive(true);
                RedPlayerIcon.SetActive(false);
                DeadPlayerIcon.SetActive(false);
            }
            else
            {
                NormalPlayerIcon.SetActive(false);
                RedPlayerIcon.SetActive(false);
                DeadPlayerIcon.SetActive(true);
            }
        }
    }

    private void OnEnable()
    {
        // The character ID is the index into all three sprite arrays, so each array must be
        // ordered by ID and hold one entry per character.
        int currentChar = (int)GameInfo.CurrentCharacter.ID;
        NormalPlayerIcon.GetComponent<SpriteRenderer>().sprite = NormalSprites[currentChar];
        RedPlayerIcon.GetComponent<SpriteRenderer>().sprite = RedSprites[currentChar];
        DeadPlayerIcon.GetComponent<SpriteRenderer>().sprite = DeadSprites[currentChar];
    }
}
