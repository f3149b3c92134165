/*
 * Sets up a play scene and spawns the player. Awake clears the shared GameManager flags. Start
 * resets per-run counters, raises the curtain and then takes one of two paths: it seeds
 * progression from a RalvarexGenerator level object when PlayerProgression is not initialized, or
 * it loads the checkpoint or endless level prefab from the current episode folder. It then applies
 * tutorial defaults for episode code 0 and fills the coin and food labels. If no Player-tagged
 * object exists, it builds the car and character prefabs from GameInfo and joins them. The
 * lifecycle callbacks save player data, and CreateBoss loads the current episode's boss prefab.
 */
using UnityEngine;
using System;
using System.IO;
using SmartLocalization;

public class GameInit : MonoBehaviour
{
    public GameObject TutorialObject, EndlessObject, CurtainPanelObject;
    private static GameInit _instance;
    /// <summary>
    /// Lazily looks up the scene's GameInit on first access and caches it; FindObjectOfType returns
    /// null when none exists.
    /// </summary>
    public static GameInit instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameInit>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Hold the instances spawned in Start, so the character can be parented to and hinged onto the
    /// car.
    /// </summary>
    private GameObject car, character;
    [Range(1, 1)]
    private GameObject aiCar;

    private void Awake()
{
    #region TemporaryStatements
        // Awake runs before any Start, so these flags are cleared before GameManager.Start reads
        // them.
        GameManager.IsDead = false;
        GameManager.IsPaused = false;
        GameManager.BossCountDown = false;
        // Must follow the IsDead assignment, because the IsDead setter sets IsRunning to true when
        // given false.
        GameManager.IsRunning = false;
        GameManager.DynamiteRunning = false;
        // Destroy on a component removes only the RalvarexGenerator script, not its GameObject;
        // SeedData reads it only when progression is uninitialized.
        if (PlayerProgression.Initialized && FindObjectOfType<RalvarexGenerator>() != null)
        {
            Destroy(FindObjectOfType<RalvarexGenerator>());
        }
    #endregion
    }

    // Use this for initialization
    void Start()
    {
        // Per-run values are reset here because they are static or singleton state that outlives a
        // scene reload.
        Translatable.Init();
        GameManager.TokenMagnification = 1f;
        GameEvents.instance.TokenCount = 0;
        GameEvents.instance.ExperienceCount = 0;
        IngameCharacterController.health = 1;
        Car.FartingTime = 5f;
        // Both branches toggle the curtain and schedule EnableButtons one second later; a freshly
        // instantiated curtain also has its buttons removed first.
        if (CurtainPanel.instance != null)
        {
            CurtainPanel.instance.Toggle();
            Invoke("EnableButtons", 1f);
        }
        else
        {
            Instantiate(CurtainPanelObject);
            // Relies on the instantiated prefab having set CurtainPanel.instance during
            // Instantiate.
            CurtainPanel.instance.DestroyButtons();
            CurtainPanel.instance.Toggle();
            Invoke("EnableButtons", 1f);
        }
        GameInfo.NextScene = global::Enums.Scene.Menu;

        if (!PlayerProgression.Initialized)
        {
            SeedData();
        }
        else
        {
            GameObject level = null;

            // The level prefab is named after the checkpoint, e.g. checkpoint 3 loads
            // "<LevelFolder>/3", while endless levels load "<LevelFolder>/Endless".
            string levelName = GameInfo.CurrentCheckpoint.ToString();
            if (GameInfo.EndlessLevel)
            {
                levelName = "Endless";
            }
            level = Instantiate(Resources.Load(GameInfo.CurrentEpisodeData.LevelFolder + "/" + levelName)) as GameObject;
        }

        // Episode code 0 is the tutorial: it overrides whatever SeedData chose with owned boost,
        // helmet and three springs, a car with every upgrade at 5 and the Dude character.
        if ((int)GameInfo.CurrentEpisodeData.Code == 0)
        {
            GameInfo.Tutorial = true;
            TutorialObject.SetActive(true);
            GameInfo.GetFreakItem(global::Enums.FreakItem.Boost).Buy = true;
            GameInfo.GetFreakItem(global::Enums.FreakItem.Helmet).Buy = true;
            GameInfo.GetFreakItem(global::Enums.FreakItem.Spring).Buy = true;
            GameInfo.GetFreakItem(global::Enums.FreakItem.Spring).Count = 3;
            GameInfo.CurrentVehicle = new FreakData.DolanCar()
            {
                TopSpeedUpgrades = 5,
                TireUpgrades = 5,
                SpinUpgrades = 5,
                SuspensionUpgrades = 5,
            };
            GameInfo.CurrentCharacter = new FreakData.Dude();
        }
        else
        {
            if (GameInfo.EndlessLevel)
            {
                EndlessObject.SetActive(true);
            }
        }

        // Needs scene objects named exactly "Coins Text" and "Food Text" with a TextMesh; if
        // either is missing, GameObject.Find returns null and this line throws.
        GameObject.Find("Coins Text").GetComponent<TextMesh>().text = PlayerProgression.Credits.ToString();
        GameObject.Find("Food Text").GetComponent<TextMesh>().text = PlayerProgression.PremiumCredits.ToString();

        if (GameInfo.CurrentVehicle != null && GameInfo.CurrentCharacter != null)
        {
            // Spawning is skipped when a Player-tagged object is already in the scene.
            if (GameObject.FindGameObjectWithTag("Player") == null)
            {
                #region CarAndCharacterSpawn
                // Magnification and skills are applied to the data objects before the prefabs are
                // created.
                GameInfo.CurrentVehicle.initMagnification();
                if (GameInfo.CurrentVehicle.SkillEnable)
                    GameInfo.CurrentVehicle.ActivateMaxUpgradeSkill();
                GameInfo.CurrentCharacter.ActivateCharacterSkill();

                car = Instantiate<GameObject>(Resources.Load<GameObject>(GameInfo.CurrentVehicle.Path));
                car.name = GameInfo.CurrentVehicle.PrefabName;
                character = Instantiate(Resources.Load(GameInfo.CurrentCharacter.path)) as GameObject;

                // With worldPositionStays false the character keeps its local transform; it is
                // then placed at Body/character_point, which shares the same Body parent.
                character.transform.SetParent(car.transform.FindChild("Body"), false);
                character.transform.localPosition = car.transform.FindChild("Body/character_point").localPosition;
                // Links the car's first HingeJoint2D to the character's first Rigidbody2D, so the
                // rider moves with the car.
                car.GetComponentInChildren<HingeJoint2D>().connectedBody = character.GetComponentInChildren<Rigidbody2D>();
                #endregion
            }
        }   
    }

    /// <summary>
    /// Invoked by name one second after the curtain toggles, re-enabling back and GUI input.
    /// </summary>
    void EnableButtons()
    {
        GameEvents.instance.BackButtonDisabled = false;
        GameEvents.instance.GUIButtonsDisabled = false;
    }

    /// <summary>
    /// Saves on quit and schedules the away notification; the focus and pause handlers save on
    /// every change, in both directions.
    /// </summary>
    void OnApplicationQuit()
    {
        BellariaUtils.SavePlayerData();
        LocalNotificationService.Instance.SetAwayLocalNotification();
    }

    void OnApplicationFocus(bool value)
    {
        BellariaUtils.SavePlayerData();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        BellariaUtils.SavePlayerData();
    }

    /// <summary>
    /// Builds the base episodes and items, then copies vehicle, episode and checkpoint settings
    /// from the scene's RalvarexGenerator, or from the loaded Hillbilly level 1 prefab if none is
    /// present.
    /// </summary>
    void SeedData()
    {
        RalvarexGenerator ralvarex = FindObjectOfType<RalvarexGenerator>();
        BellariaUtils.SetFrameCap();
        PlayerProgression.Episodes = BellariaUtils.CreateBaseEpisodes();
        PlayerProgression.FreakItems = BellariaUtils.CreateFreakItems();
        #region GameinfoStatements
        if (ralvarex == null) {
            ralvarex = (Instantiate(Resources.Load("Episodes/Hillbilly/Levels/" + 1)) as GameObject).GetComponent<RalvarexGenerator>();
        }
        GameInfo.EndlessLevel = ralvarex.EndlessLevel;
        GameInfo.CurrentVehicle = BellariaUtils.CreateVehicle(ralvarex.Car);
        GameInfo.CurrentVehicle.TopSpeedUpgrades   = ralvarex.SpeedUpgrades;
        GameInfo.CurrentVehicle.SpinUpgrades       = ralvarex.SpinUpgrades;
        GameInfo.CurrentVehicle.SuspensionUpgrades = ralvarex.SuspensionUpgrades;
        GameInfo.CurrentVehicle.TireUpgrades       = ralvarex.TireUpgrades;
        GameInfo.CurrentEpisodeData             = BellariaUtils.CreateEpisode(ralvarex.CurrentEpisode);
        BellariaUtils.GetFreakItem<FreakData.Boost>().Bought = true;
        BellariaUtils.GetFreakItem<FreakData.Helmet>().Bought = true;
        GameInfo.BoostCount                     = 69;
        // Non-tutorial episodes count from 1, so episode 2 reads Episodes[1]; checkpoints are also
        // 1-based, so checkpoint 3 reads Checkpoints[2].
        GameInfo.CurrentEpisode                 = Convert.ToInt32(ralvarex.CurrentEpisode);
        // Episode 0 marks the tutorial, and the block below is skipped so that no index of -1 is
        // used.
        if (GameInfo.CurrentEpisode.Equals(0))
        {
            GameInfo.Tutorial = true;
            TutorialObject.SetActive(true);
        }
        if (!GameInfo.Tutorial)
        {
            GameInfo.CurrentCheckpoint              = ralvarex.Checkpoint;
            GameInfo.CurrentEpisodeData             = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1];
            if (!GameInfo.EndlessLevel)
            {
                GameInfo.CurrentCheckpointData          = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1].Checkpoints[ralvarex.Checkpoint -1];
            }
        }
        #endregion
    }

    /// <summary>
    /// Loads "Episodes/&lt;episode&gt;/Boss" for the five listed episodes; for any other value,
    /// aiCar keeps its previous value, which is null before the first call.
    /// </summary>
    public GameObject CreateBoss(Enums.Episode episode)
    {
        #region BossCreation
        switch (episode)
        {
            case global::Enums.Episode.Hillbilly:
                aiCar = Instantiate(Resources.Load("Episodes/Hillbilly/Boss")) as GameObject;
                break;
            case global::Enums.Episode.Ghetto:
                aiCar = Instantiate(Resources.Load("Episodes/Ghetto/Boss")) as GameObject;
                break;
            case global::Enums.Episode.Scifi:
                aiCar = Instantiate(Resources.Load("Episodes/Scifi/Boss")) as GameObject;
                break;
            case global::Enums.Episode.Communism:
                aiCar = Instantiate(Resources.Load("Episodes/Communism/Boss")) as GameObject;
                break;
            case global::Enums.Episode.Escobar:
                aiCar = Instantiate(Resources.Load("Episodes/Escobar/Boss")) as GameObject;
                break;
        }
        #endregion

        return aiCar;
    }
}
