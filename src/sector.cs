/*
 * Sets up one wheel sector: it stores its reward, shows that reward's sprite from the screen's
 * sprite table, and blinks its two lights every half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class sector : MonoBehaviour
{

    public Transform checkpoint;

    public Image sectorSprite;

    public GameObject[] lights;

    public SpinWheelEvent.SpinWheelReward reward;
    private bool lights_on;
    public void InitSector(SpinWheelEvent.SpinWheelReward _reward)
    {
        if (checkpoint == null)
        {
            // Looks up a child named "checkPoint" only when no checkpoint was assigned.
            checkpoint = transform.FindChild("checkPoint");
        }
        reward = _reward;
        setSprite();
        setLights();
    }
    void setSprite()
    {
        if (sectorSprite == null)
        {
            sectorSprite = transform.FindChild("sector").GetComponent<Image>();
        }
        sectorSprite.sprite = SpinWheelEvent.instance.TryGetSprite(reward.Type);
    }
    void setLights()
    {
        // The starting phase follows whether lights[0] is visible now. The array needs at least
        // two entries, and toggleLights then alternates them.
        lights_on = lights[0].activeInHierarchy;
        InvokeRepeating("toggleLights", 0.5f, 0.5f);
    }

    void toggleLights()
    {
        lights[1].SetActive(lights_on);
        lights[0].SetActive(!lights_on);
        lights_on = !lights_on;
    }
}
