/*
 * Displays one achievement row with three reward tiers. Awake copies the tier prizes, requirements
 * and text keys from the assigned Achievement, and every enable calls RefreshItem to redraw the
 * title, earned-level sprites, reclaim button, reward, progress bar and description. The reclaim
 * button carries the Achievement and this component as parameters, so Button can pass them on when
 * it is pressed.
 */
using UnityEngine;
using System;
using static Enums;

public class AchievementItem : MonoBehaviour {
	public Enums.Achievement AchievementType;
	public GameObject LevelContainer;
	public GameObject ReclaimButton;
	public TextMesh Reward;
	public TextMesh Description;
	public TextMesh Title;
	protected string ID;
	protected int[] PrizeLevels;
	
	private int MaxLevel;
	private int[] prizes;
	private int[] requirements;

	private string DescKey;
	private string TitleKey;

	public Achievement Achievement {
		get;
		set;
	}



	void Awake () {
		prizes = Achievement.PrizeLevels;
		requirements = Achievement.Requirements;
		DescKey = Achievement.DecsriptionKey;
		TitleKey = Achievement.TitleKey;
	}



	void OnEnable () {
		RefreshItem ();
	}




	public void RefreshItem () {
		FindObjectOfType<LevelNotification> ().enabled = false;
		SetTitleText ();
		
		LevelContainer.transform.FindChild ("1st Level Sprite").gameObject.SetActive (Achievement.LevelsReclaimed > 0);
		LevelContainer.transform.FindChild ("2nd Level Sprite").gameObject.SetActive (Achievement.LevelsReclaimed > 1);
		LevelContainer.transform.FindChild ("3rd Level Sprite").gameObject.SetActive (Achievement.LevelsReclaimed > 2);

		// A tier can be reclaimed once it is completed but not yet reclaimed; for example, 2
		// completed and 1 reclaimed shows the button.
		if (Achievement.LevelsReclaimed < Achievement.LevelsCompleted) {
			ReclaimButton.SetActive (true);
			ReclaimButton.GetComponent<Button> ().ObjectParameter = Achievement;
			ReclaimButton.GetComponent<Button> ().ComponentParameter = GetComponent<AchievementItem> ();
		} else {
			ReclaimButton.SetActive (false);
		}

		// LevelsReclaimed indexes the next unclaimed tier (0 to 2). At 3 every tier is claimed, so
		// the row shows Done and keeps describing the last requirement.
		if (Achievement.LevelsReclaimed < 3) {						
			SetRewardText    ( prizes [Achievement.LevelsReclaimed]);
			SetProgressBar   ( (int)Achievement.Amount, requirements [Achievement.LevelsReclaimed]);
			SetDescriptionText( requirements [Achievement.LevelsReclaimed]);
		} else {
			transform.FindChild ("Reward"). gameObject.SetActive(false);
			transform.FindChild ("Done").gameObject.SetActive (true);
			transform.FindChild ("Progression").gameObject.SetActive (false);
			SetDescriptionText (requirements [2]);
		}
	}

	protected void SetProgressBar (int current, int requirement) {
		Transform ProgressBar = transform.FindChild ("Progression/Progress Bar").transform;
		TextMesh Progress = transform.FindChild ("Progression/Progress Text").GetComponent<TextMesh>();
		// Mathf.Lerp clamps its fraction, so the bar width runs from 0 to 0.4 and stays at 0.4
		// once current exceeds requirement; for example, 5/20 gives 0.25 and a width of 0.1.
		ProgressBar.localScale = new Vector3 (Mathf.Lerp (0f, 0.4f, (float)current / (float)requirement), ProgressBar.localScale.y, ProgressBar.localScale.z);
		Progress.text = current + "/" + requirement;
	}

	protected void SetRewardText (int reward) {
		Reward.text = reward.ToString ();
	}

	protected void SetDescriptionText (int requirement) {
		Description.text = Translatable.GetTranslation (DescKey, requirement.ToString (), false);
	}

	protected void SetTitleText () {
		Title.text = Translatable.GetTranslation (TitleKey, false);
	}
}
