/*
 * Fills in the endless-mode dialog each time it is enabled: the record label and best score from
 * the current episode, the fuel cost on the play button, and it turns the play button on again.
 * The static instance property caches the first dialog found in the scene.
 */
using UnityEngine;

public class EndlessDialog : MonoBehaviour {
	private static EndlessDialog _instance;
	public static EndlessDialog instance {
		get {
			if (!_instance) _instance = FindObjectOfType<EndlessDialog>();
			return _instance;
		}
	}

	void OnEnable() {
		GameObject bestText = transform.FindChild("Best Score Text").gameObject;
		GameObject bestScore = transform.FindChild("Best Score").gameObject;

		// A score of exactly zero counts as no record, so both labels are blanked. Otherwise F1
		// keeps one decimal, e.g. 12.34 shows as "12.3".
		if (GameInfo.CurrentEpisodeData.EndlessScore != 0) {
			bestText.GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.Record");
			bestScore.GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.EndlessScore.ToString("F1");
		} else {
			bestText.GetComponent<TextMesh>().text = string.Empty;
			bestScore.GetComponent<TextMesh>().text = string.Empty;
		}

		// fuel count
		GameObject fuelCount = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Cost Text").gameObject;
		GameObject fuelIcon = transform.FindChild("Play Button/Play Checkpoint Sprite/Fuel Icon").gameObject;
		// With unlimited fuel the cost text and icon are hidden rather than filled in.
		if (!PlayerProgression.UnlimitedFuel) {
			fuelCount.GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.FuelCost.ToString();
		} else {
			fuelCount.SetActive(false);
			fuelIcon.SetActive(false);
		}
		PlayEndlessButton.SetActive(true);
	}

	public GameObject FacebookContainer;
	public GameObject FacebookButton;
	public GameObject PlayEndlessButton;
}
