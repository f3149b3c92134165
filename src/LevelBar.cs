/*
 * Shows level n with sprite n−1, so levels start at 1; for example, level 3 uses LevelSprites[2].
 */
using UnityEngine;

public class LevelBar : MonoBehaviour {
	
	public Sprite[] LevelSprites;
	
	public void SetLevel(int value) {
		GetComponent<SpriteRenderer>().sprite = LevelSprites[value - 1];
	}
}
