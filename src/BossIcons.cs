/*
 * Shows the boss sprite for the current episode; episode 1 uses BossSprites[0].
 */
using UnityEngine;

public class BossIcons : MonoBehaviour {

	public Sprite[] BossSprites;
	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite = BossSprites[GameInfo.CurrentEpisode-1];
	}
}
