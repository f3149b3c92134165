/*
 * Sets up the menu scene each time it wakes. On the first pass, while PlayerProgression is not yet
 * initialized, it loads InitScene additively, sets the start window, runs game init and makes sure
 * a curtain panel exists. On every pass it frees unused assets, refreshes fuel and locks the back
 * button for two seconds. The application callbacks save player data on quit and pause, refill or
 * recompute fuel whenever focus or pause changes, and then refresh the menu stats.
 */
using UnityEngine;

public class MenuInit : MonoBehaviour {

    private static MenuInit _instance;

    public GameObject CurtainPanelPrefab;
    GameObject instantiatedCurtain;

    /// <summary>
    /// Finds the scene's MenuInit on first access and caches it; if the scene has none, it returns
    /// null.
    /// </summary>
    public static MenuInit instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuInit>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        Translatable.Init();
        BellariaUtils.SetScreenSettings();
        
        if (PlayerProgression.Initialized == false)
        {
            Application.LoadLevelAdditive("InitScene");
            GameInfo.CurrentWindow = Enums.Window.Start;
            BellariaUtils.SetFrameCap();
            BellariaUtils.InitGame();

            // Reuses a curtain already tagged in the scene and instantiates the prefab only when
            // none is found, so a second curtain is never created here.
            var curtainPanel = GameObject.FindGameObjectWithTag("Curtain Panel");

            if (curtainPanel == null)
            {
                curtainPanel = Instantiate(CurtainPanelPrefab) as GameObject;
                curtainPanel.name = "Curtain";
            }
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        LevelNotification.needShrinking = AchievementManager.IsUnreclaimedAchievements;

        BellariaUtils.InitFuel(true);

        // The back button stays disabled until Invoke calls EnableButtons two seconds later; the
        // string must match that method's name exactly, or the button is never re-enabled.
        MenuEvents.instance.BackButtonDisabled = true;
        Invoke("EnableButtons", 2f);
    }

    private void EnableButtons()
    {
        MenuEvents.instance.BackButtonDisabled = false;
    }

    void OnApplicationQuit()
    {
        BellariaUtils.SavePlayerData();
        LocalNotificationService.Instance.SetAwayLocalNotification();
    }
    void OnApplicationFocus(bool value)
    {
        Debug.Log("OnApplicationFocus: " + value);
        // If the current time has reached the full-tank time and the tank is not full, fuel jumps
        // straight to max; otherwise InitFuel recomputes it.
        if(System.DateTime.Now.CompareTo(GameInfo.TimeForFullTank) >= 0 && PlayerProgression.Fuel < PlayerProgression.MaxFuel)
        {
            PlayerProgression.Fuel = PlayerProgression.MaxFuel;
        }
        else
        {
            BellariaUtils.InitFuel(true);
        }
        UIManagerMenu.instance.UpdateStats();
    }
    void OnApplicationPause(bool pauseStatus)
    {
        // Data is saved before the fuel update, so the saved fuel is the value from before any
        // refill on this pause.
        BellariaUtils.SavePlayerData();
        Debug.Log("OnApplicationPause: " + pauseStatus);
        if (System.DateTime.Now.CompareTo(GameInfo.TimeForFullTank) >= 0 && PlayerProgression.Fuel < PlayerProgression.MaxFuel)
        {
            PlayerProgression.Fuel = PlayerProgression.MaxFuel;
        }
        else
        {
            BellariaUtils.InitFuel(true);
        }
        UIManagerMenu.instance.UpdateStats();
    }
}
