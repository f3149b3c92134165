using UnityEngine;

/// <summary>
/// The stats window with its two tabs. On Awake it gives every AchievementItem under it, shown or
/// not, its Achievement from AchievementManager, before the items' own Awake reads it.
/// </summary>
public class StatsDialog : MonoBehaviour
{
	public GameObject AchievementsContent;
	public GameObject StatsContent;

	void Awake()
	{
		foreach (AchievementItem item in GetComponentsInChildren<AchievementItem>(true))
		{
			item.Achievement = AchievementManager.Achievements.Find(x => x.AchievementType == item.AchievementType);
		}
	}

	public void SwitchTab(Enums.StatsTab tab)
	{
		AchievementsContent.SetActive(tab == Enums.StatsTab.Achievements);
		StatsContent.SetActive(tab == Enums.StatsTab.Stats);
	}
}
