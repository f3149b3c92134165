using UnityEngine;

/// <summary>
/// The in-game stars. SetStar lights the star of a met objective by its type, as LevelDialog
/// does: Completed the first, FastTime the second, NoDamage and BallSack the third.
/// </summary>
public class Stars : MonoBehaviour {
	private static Stars _instance;
	public static Stars instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<Stars>();
			return _instance;
		}
	}

	public void SetStar (Objective objective) {
		string star = "3rd Star Sprite";
		if (objective is Completed)
			star = "1st Star Sprite";
		else if (objective is FastTime)
			star = "2nd Star Sprite";
		transform.FindChild(star).GetComponent<SpriteRenderer>().enabled = true;
	}
}
