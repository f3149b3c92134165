/*
 * Menu-side counters for achievement stats. Each Add method increments one field of the Stats
 * cached in Start and writes it back to PlayerProgression.Stats. It then refreshes achievements
 * and sets LevelNotification.needShrinking from AchievementManager.IsUnreclaimedAchievements.
 * Start must run before any Add call, because stats stays null until then.
 */
using UnityEngine;


public class StatsCounter_Menu : MonoBehaviour {
	private static StatsCounter_Menu _instance = null;
	private Stats stats;

    /// <summary>
    /// Found in the scene lazily on first access and then cached; it returns null if no instance
    /// exists.
    /// </summary>
    public static StatsCounter_Menu instance
    {
        get
        {
            if(_instance == null){
				_instance = FindObjectOfType<StatsCounter_Menu>();
			}
            return _instance;
        }
    }

	private void Start () {
		stats = PlayerProgression.Stats;
	}

	public void AddMaxUpgrade()
	{
        stats.MaxUpgrade++;
        SaveAndRefreshShrinking();
	}

	public void AddCharacterCount()
	{
        stats.CharacterCount++;
        SaveAndRefreshShrinking();
	}
    
    public void AddChargeCount()
	{
        stats.ChargeCount++;
        SaveAndRefreshShrinking();
	}

	public void AddFreakStuffCount()
	{
        stats.FreakStuffCount++; 
		SaveAndRefreshShrinking();
	}

	public void AddMaxLevelCount(){
        stats.MaxLevelCount++;
        SaveAndRefreshShrinking();
    }

    private void SaveAndRefreshShrinking()
    {
        PlayerProgression.Stats = stats;
	    MenuEvents.UpdateAchievements(stats);
	    RefreshMainmenuNeedShrinking();
    }

    public void RefreshMainmenuNeedShrinking()
    {
        MenuEvents.UpdateAchievements(PlayerProgression.Stats);

        LevelNotification.needShrinking = AchievementManager.IsUnreclaimedAchievements;
    }    
}
