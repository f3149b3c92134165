/*
 * Handles the menu scene's input for a Unity game: button callbacks, the Escape/back key and a
 * half-second fuel timer. Each click becomes calls on UIManagerMenu panels, changes to the static
 * GameInfo and PlayerProgression state, and purchases through Shop. Many handlers take a ref
 * UISounds and overwrite it, so the caller learns which sound fits the outcome. Scene changes
 * share one order: set the GameInfo windows and NextScene, toggle the curtain, set
 * BackButtonDisabled, then Invoke LoadGame 0.75 s later, which saves and loads the preloader
 * scene. A failed coin purchase shows an out-of-coins dialog with a gem price worked out from the
 * coin shortfall, and a failed gem purchase opens the shop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using FreakData;
using System;



/// <summary>
/// Unity drives Start, Update and OnDisable on this component, and UI elements call its public
/// handlers. Most of the state read and written here lives in the static GameInfo and
/// PlayerProgression classes, not in fields of this component.
/// </summary>
public class MenuEvents : MonoBehaviour
{
    #region Fields
    public Camera MainCamera;
    public static Vector3 MouseWP;
    public static Vector3 OldMouseWP;
    private Collider2D onPressCollider;
    private Collider2D onReleaseCollider;
    /// <summary>
    /// Cache behind the instance property, filled by a scene search on first access.
    /// </summary>
    private static MenuEvents _instance;
    private GameObject _pressedButton;
    #endregion

    #region Properties
    /// <summary>
    /// Lazy lookup: the first read searches the loaded scene with FindObjectOfType and caches the
    /// result, and later reads reuse it. If no MenuEvents exists it returns null, and the next read
    /// searches again. In this class it is used by OnNextButtonClick and buyGiftPack.
    /// </summary>
    public static MenuEvents instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuEvents>();
            }
            return _instance;
        }
    }
    public static bool IsDragging { get; set; }

	public static bool IsScrolling { get; set;  }

	public static bool IsVerticalScrolling{ get; set; }

	public static bool IsHorizontalScrolling{ get; set; }

	/// <summary>
	/// Gate for Escape handling in Update. Handlers that start a fade or a delayed scene load set
	/// it to true, so Escape cannot navigate during the transition. OnCharacterButtonClick() and
	/// OnSigninPanelButtonClick set it back to false.
	/// </summary>
	public bool BackButtonDisabled { get; set; }
    public GameObject PressedButton
    {
        get
        {
            return _pressedButton;
        }
        set
        {
            _pressedButton = value;
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Starts the fuel timer: TimedEvents first runs 0.5 s after Start and then every 0.5 s.
    /// </summary>
    void Start()
    {
        InvokeRepeating("TimedEvents", 0.5f, 0.5f);
    }

    /// <summary>
    /// Maps the Escape key, which Unity also reports for the Android back button, to the close or
    /// back action of the window in GameInfo.CurrentWindow. Nothing happens while
    /// BackButtonDisabled is true, and windows that are not listed in the switch ignore the key.
    /// </summary>
    void Update()
    {
        if (!BackButtonDisabled)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                switch (GameInfo.CurrentWindow)
                {
                    // Garage, Tuning and MainMenu react only after the shop tutorial is complete,
                    // so Escape cannot leave those screens during that tutorial.
                    case Enums.Window.Garage:
                        if (PlayerProgression.ShopTutorialCompleted)
                            OnPreviousButtonClick();
                        break;
                    case Enums.Window.Tuning:
                        if (PlayerProgression.ShopTutorialCompleted)
                            OnPreviousButtonClick();
                        break;
                    case Enums.Window.MainMenu:
                        if (PlayerProgression.ShopTutorialCompleted)
                        {
                            // On the main menu, the SDK's useSdkExit flag chooses between the SDK
                            // exit flow, which reports back through SDK_Exit_Event, and the
                            // in-game exit confirmation dialog.
                            if (VkSDK.Instance.useSdkExit)
                            {
                                VkSDK.Instance.Exit(SDK_Exit_Event);
                            }
                            else
                            {
                                UIManagerMenu.instance.ShowExitConfirmationDialog();
                            }
                        }
                        break;
                    case Enums.Window.Options:
                        UIManagerMenu.instance.HideOptions();
                        break;
                    case Enums.Window.Shop:
                        UIManagerMenu.instance.HideShop();
                        break;
                    case Enums.Window.EpisodeSelector:
                        OnBackToMainMenuButtonClick();
                        break;
                    case Enums.Window.LevelPreview:
                        UIManagerMenu.instance.HideLevelPreview();
                        break;
                    case Enums.Window.BossPreview:
                        UIManagerMenu.instance.HideBossPreview();
                        break;
                    case Enums.Window.EndlessPreview:
                        UIManagerMenu.instance.HideEndlessPreview();
                        break;
                    case Enums.Window.Stats:
                        // The stats window can be closed with Escape only after the achievement
                        // tutorial is complete.
                        if (PlayerProgression.AchievementTutorialCompleted)
                            UIManagerMenu.instance.HideStatsWindow();
                        break;
                    case Enums.Window.Fuel:
                        UIManagerMenu.instance.HideFuelWindow();
                        break;
                    case Enums.Window.UseGems:
                        UIManagerMenu.instance.HideOutOfCoinsDialog();
                        break;
                    case Enums.Window.BuyGems:
                        UIManagerMenu.instance.HideBuyGemConfirmation();
                        break;
                    case Enums.Window.QuitConfirmation:
                        UIManagerMenu.instance.HideExitConfirmationDialog();
                        break;
                    // Events, Signin and Notice hide their panel and then reload the main menu,
                    // the same as their close buttons do in OnCloseButtonClick.
                    case Enums.Window.Events:
                        UIManagerMenu.instance.HideEventWindow();
                        UIManagerMenu.instance.LoadMainMenu();
                        break;
                    case Enums.Window.Characters:
                        if (PlayerProgression.CharacterTutorialCompleted)
                            OnPreviousButtonClick();
                        break;
                    case Enums.Window.Signin:
                        UIManagerMenu.instance.HideSigninPanel();
                        UIManagerMenu.instance.LoadMainMenu();
                        break;
                    case Enums.Window.Notice:
                        UIManagerMenu.instance.hideNoticeDialog();
                        UIManagerMenu.instance.LoadMainMenu();
                        break;
                    // Unlike MainMenu, this window skips both the tutorial check and the
                    // useSdkExit test.
                    case Enums.Window.Start:
                        // Exit the game directly
                        VkSDK.Instance.Exit(SDK_Exit_Event);
                        break;
                    case Enums.Window.CurtainOption:
                        UIManagerMenu.instance.hideCurtainOptions();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Turns a UISounds value, such as the ones the handlers below write into their ref parameter,
    /// into the matching MenuSoundManager call. Default and any value without its own case play the
    /// plain click.
    /// </summary>
    public void PlayClickSound(Enums.UISounds sound = Enums.UISounds.Default)
    {
        switch (sound)
        {
            case Enums.UISounds.Default:
                MenuSoundManager.instance.PlayClick();
                break;
            case Enums.UISounds.Curtain:
                MenuSoundManager.instance.PlayCurtain();
                break;
            case Enums.UISounds.Tab:
                MenuSoundManager.instance.PlayTab();
                break;
            case Enums.UISounds.CashRegister:
                MenuSoundManager.instance.PlayCashRegister();
                break;
            case Enums.UISounds.Splitter:
                MenuSoundManager.instance.PlaySplitter();
                break;
            case Enums.UISounds.UpgradeSound:
                MenuSoundManager.instance.PlayUpgradeEffect();
                break;
            case Enums.UISounds.Gasoline:
                MenuSoundManager.instance.PlayGasolineEffect();
                break;
            case Enums.UISounds.Jingle:
                MenuSoundManager.instance.PlayJingle();
                break;
            case Enums.UISounds.CheckpointJingle:
                MenuSoundManager.instance.PlayCheckpointJingle();
                break;
            default:
                MenuSoundManager.instance.PlayClick();
                break;
        }
    }

    /// <summary>
    /// When FuelDialog allows filling the tank, asks the SDK for an ad and passes FuelDialog's
    /// callback to receive the result. Otherwise the no-ad dialog appears only if the SDK reports
    /// that it cannot show an ad. If the tank cannot be filled but ads are available, the click
    /// does nothing.
    /// </summary>
    public void onWatchADButtonClicked() {
        if (FuelDialog.Instance.CanFullFuelTank())
        {
            VkSDK.Instance.RequestAD(FuelDialog.Instance.OnRequestADCallback);
        }
        else if (!VkSDK.Instance.CanShowAD()) {
            UIManagerMenu.instance.ShowNoADDialog();
        }
    }

    /// <summary>
    /// Coroutine started by OnPlayButtonClicked. It polls every 0.1 s until the SDK reports that
    /// initialisation has finished, so nothing below runs before then, however many frames that
    /// takes. After that it disables the button, starts the SlideOut and calls
    /// CurtainPanel.destoryUseless.
    /// </summary>
    private IEnumerator OnPlayButtonClicked_Android(GameObject go)
    {
        while (!VkSDKInit.mSdkInitializeFinished) {
            yield return new WaitForSeconds(0.1f);
        }

        Button button = go.GetComponent<Button>();
        if (button != null)
            button.Disabled = true;
        // The object must carry a SlideOut component; unlike Button, it is not null-checked.
        go.GetComponent<SlideOut>().IsSliding = true;
        CurtainPanel.instance.destoryUseless();
        
        // A player who has not finished the tutorial goes straight into the game: the prologue is
        // episode 0, the Tutorial and NaivePack flags are set and LoadGame runs 0.75 s later.
        // Otherwise the curtain is toggled and the main menu is rebuilt on the episode selector.
        if (!PlayerProgression.TutorialCompleted)
        {
            // Define player to start game from prologue
            GameInfo.CurrentWindow = Enums.Window.MainMenu;
            GameInfo.NextScene = Enums.Scene.Game;
            GameInfo.Tutorial = true;
            GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Enums.Episode.Prologue);
            GameInfo.CurrentEpisode = 0;
            GameInfo.NaivePack = true;
            Invoke("LoadGame", 0.75f);
        }
        else
        {
            CurtainPanel.instance.Toggle();
            GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
            UIManagerMenu.instance.LoadMainMenu();
        }
    }

    /// <summary>
    /// Same flow as the Android coroutine, except that it first calls the iOS SDK's Init and then
    /// waits for its ad initialisation instead of the Android SDK flag.
    /// </summary>
    private IEnumerator OnPlayButtonClicked_IOS(GameObject go){
        VkIOSSDK.Instance.Init();
        while (!VkIOSSDK.Instance.IsADInitFinished()) {
            yield return new WaitForSeconds(0.1f);
        }

        Button button = go.GetComponent<Button>();
        if (button != null)
            button.Disabled = true;
        go.GetComponent<SlideOut>().IsSliding = true;
        CurtainPanel.instance.destoryUseless();

        if (!PlayerProgression.TutorialCompleted)
        {
            // Define player to start game from prologue
            GameInfo.CurrentWindow = Enums.Window.MainMenu;
            GameInfo.NextScene = Enums.Scene.Game;
            GameInfo.Tutorial = true;
            GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Enums.Episode.Prologue);
            GameInfo.CurrentEpisode = 0;
            GameInfo.NaivePack = true;
            Invoke("LoadGame", 0.75f);
        }
        else
        {
            CurtainPanel.instance.Toggle();
            GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
            UIManagerMenu.instance.LoadMainMenu();
        }
    }

    /// <summary>
    /// The SDK wait runs in a coroutine, so it spreads over frames instead of blocking one.
    /// </summary>
    public void OnPlayButtonClicked(GameObject go)
    {
        StartCoroutine(OnPlayButtonClicked_Android(go));
    }

    /// <summary>
    /// Selects a checkpoint on the map. The button's Parameter is a 1-based checkpoint number and
    /// the parent object's name yields a 1-based episode number; each has 1 subtracted before
    /// indexing. For example, a parent parsed as 2 with Parameter 3 reads
    /// Episodes[1].Checkpoints[2]. Boss checkpoints set the pre-scene cutscene and open the boss
    /// preview; others open the level preview.
    /// </summary>
    public void OnCheckpointButtonClick(GameObject go)
    {
        int cp = go.GetComponent<Button>().Parameter;
        GameInfo.CurrentCheckpoint = cp;
        GameInfo.CurrentEpisode = BellariaUtils.ParseNumber(go.transform.parent.name);
        GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1];
        GameInfo.CurrentCheckpointData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1].Checkpoints[cp - 1];

        if (GameInfo.CurrentCheckpointData.Boss)
        {
            GameInfo.CutScene = Enums.CutScene.PreScene;
            UIManagerMenu.instance.ShowBossPreview();
        }
        else
        {
            UIManagerMenu.instance.ShowLevelPreview();
        }
    }

    /// <summary>
    /// Starts the selected checkpoint if there is enough fuel. The check fails when UnlimitedFuel
    /// is off and fuel minus the episode's FuelCost is negative. Fuel 3 with cost 5 gives -2, so
    /// both previews close and the fuel window opens with the gasoline sound. Fuel 5 with cost 5
    /// gives 0, which is enough.
    /// </summary>
    public void OnPlayCheckpointButtonClick(ref Enums.UISounds currentSound)
    {
        if (!PlayerProgression.UnlimitedFuel && PlayerProgression.Fuel - GameInfo.CurrentEpisodeData.FuelCost < 0)
        {
            currentSound = Enums.UISounds.Gasoline;
            UIManagerMenu.instance.HideLevelPreview();
            UIManagerMenu.instance.HideBossPreview();
            UIManagerMenu.instance.ShowFuelWindow();
        }
        else
        {

            currentSound = Enums.UISounds.CheckpointJingle;

            // Fuel is spent before the car is prepared and the load is scheduled; nothing after
            // this point cancels the run.
            BellariaUtils.UseFuel(GameInfo.CurrentEpisodeData.FuelCost);

            // The car prefab is rebuilt when it is missing or when its CarCode no longer matches
            // the current vehicle. It is then parented to the scene object named Car Deliverer and
            // placed at that object's origin.
            if (GameInfo.CarPrefab == null || GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().CarCode != GameInfo.CurrentVehicle.GetID())
                UIManagerMenu.instance.SetCarPrefab();

            GameInfo.CarPrefab.transform.parent = GameObject.Find("Car Deliverer").transform;
            GameInfo.CarPrefab.transform.localPosition = Vector3.zero;

            // The episode and checkpoint being played are recorded before LoadGame runs, so the
            // save it makes includes them.
            PlayerProgression.LastActiveEpisode = GameInfo.CurrentEpisode;
            PlayerProgression.LastActiveCheckpoint = GameInfo.CurrentCheckpoint;

            BackButtonDisabled = true;

            CurtainPanel.instance.Toggle();
            // Stores the absolute x of the Map Holder position; a map at x = -12.5 is stored as
            // 12.5.
            GameInfo.PreviousMapPosition = Mathf.Abs(GameObject.Find("Map Holder").transform.position.x);
            
            // Boss checkpoints load the cutscene scene with BossBattle set. Normal checkpoints
            // load the game scene with BossBattle and EndlessLevel cleared, so flags from an
            // earlier endless or boss run do not carry over.
            if (GameInfo.CurrentCheckpointData.Boss)
            {
                GameInfo.BossBattle = true;
                GameInfo.NextScene = Enums.Scene.CutScene;
            }
            else
            {
                GameInfo.BossBattle = false;
                GameInfo.EndlessLevel = false;
                GameInfo.NextScene = Enums.Scene.Game;
            }

            UIManagerMenu.instance.HideLevelPreview();
            UIManagerMenu.instance.HideBossPreview();

            GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
            GameInfo.CurrentWindow = Enums.Window.Game;
            
            Invoke("LoadGame", 0.75f);
        }
    }

    /// <summary>
    /// Endless mode uses the same fuel rule, charged against the current episode's FuelCost. Unlike
    /// the checkpoint path, the car prefab is rebuilt only when it is null and its local position
    /// is not reset. Only LastActiveEpisode is recorded, and the fuel window opens without closing
    /// the endless preview. EndlessLevel is set to true before LoadGame is scheduled.
    /// </summary>
    public void OnEndlessPlayButtonClicked()
    {
        if (!PlayerProgression.UnlimitedFuel && PlayerProgression.Fuel - GameInfo.CurrentEpisodeData.FuelCost < 0)
        {
            UIManagerMenu.instance.ShowFuelWindow();
        }
        else
        {
            BellariaUtils.UseFuel(GameInfo.CurrentEpisodeData.FuelCost);

            GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
            GameInfo.CurrentWindow = Enums.Window.Game;

            if (GameInfo.CarPrefab == null)
                UIManagerMenu.instance.SetCarPrefab();

            GameInfo.CarPrefab.transform.parent = GameObject.Find("Car Deliverer").transform;

            PlayerProgression.LastActiveEpisode = GameInfo.CurrentEpisode;

            BackButtonDisabled = true;

            CurtainPanel.instance.Toggle();

            GameInfo.NextScene = Enums.Scene.Game;

            GameInfo.EndlessLevel = true;

            Invoke("LoadGame", 0.75f);
        }
    }

    /// <summary>
    /// The episode number is 1-based, so 1 selects Episodes[0]. Setting CurrentEpisodeData here
    /// decides which FuelCost OnEndlessPlayButtonClicked later charges.
    /// </summary>
    public void OnEndlessPreviewButtonClicked(int episode)
    {
        GameInfo.CurrentEpisode = episode;
        GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1];
        UIManagerMenu.instance.ShowEndlessPreview();
    }

    /// <summary>
    /// Closes the dialog chosen by the tag of the passed object. A null object is ignored, and an
    /// unknown tag just deactivates that object. For stats_window and character_panel, an
    /// unfinished tutorial is advanced before the panel hides. Several panels also reload the main
    /// menu after hiding.
    /// </summary>
    public void OnCloseButtonClick(GameObject go)
    {
        if (go != null)
        {
            switch (go.tag)
            {
                case "shop_window":
                    UIManagerMenu.instance.HideShop();
                    break;
                case "options_window":
                    UIManagerMenu.instance.HideOptions();
                    break;
                case "checkpoint_window":
                    UIManagerMenu.instance.HideLevelPreview();
                    break;
                case "endless_window":
                    UIManagerMenu.instance.HideEndlessPreview();
                    break;
                case "boss_window":
                    UIManagerMenu.instance.HideBossPreview();
                    break;
                case "stats_window":
                    if (!PlayerProgression.AchievementTutorialCompleted)
                        BaseTutorialManager<TutorialAchievementManager>.Instance.ChangeState();
                    UIManagerMenu.instance.HideStatsWindow();
                    break;
                case "fuel_window":
                    UIManagerMenu.instance.HideFuelWindow();
                    break;
                case "out_of_coins_window":
                    UIManagerMenu.instance.HideOutOfCoinsDialog();
                    break;
                case "buy_more_gems_dialog":
                    UIManagerMenu.instance.HideBuyGemConfirmation();
                    break;
                case "exit_confirmation_dialog":
                    UIManagerMenu.instance.HideExitConfirmationDialog();
                    break;
                case "event_panel":
                    UIManagerMenu.instance.HideEventWindow();
                    UIManagerMenu.instance.LoadMainMenu();
                    break;
                case "character_panel":
                    if (!PlayerProgression.CharacterTutorialCompleted)
                        BaseTutorialManager<TutorialCharacterManager>.Instance.ChangeState();
                    UIManagerMenu.instance.HideCharacters();
                    UIManagerMenu.instance.LoadMainMenu();
                    break;
                case "sign_in_panel":
                    UIManagerMenu.instance.HideSigninPanel();
                    UIManagerMenu.instance.LoadMainMenu();
                    break;
                case "reward_panel":
                    UIManagerMenu.instance.HideRewardDialog();
                    break;
                case "curtain_option_panel":
                    UIManagerMenu.instance.hideCurtainOptions();
                    break;
                case "notice_dialog":
                    UIManagerMenu.instance.hideNoticeDialog();
                    UIManagerMenu.instance.LoadMainMenu();
                    break;
                case "no_ad_dialog":
                    UIManagerMenu.instance.HideNoADDialog();
                    break;
                case "menu_share_dialog":
                    UIManagerMenu.instance.HideMenuShareDialog();
                    break;
                default:
                    go.SetActive(false);
                    break;
            }
        }
    }

    public void OnOptionsButtonClick()
    {
        UIManagerMenu.instance.ShowOptions();
    }

    /// <summary>
    /// Opens the shop and records which window to return to. A buy-more-gems dialog that made the
    /// call is deactivated first. The return window depends on which panel is active, checked in
    /// the order Tuning, Garage, MainMenu; if none is active it stays EpisodeSelector.
    /// previousWindow must not be null, because CompareTag is called on it directly.
    /// </summary>
    public void OnShopButtonClick(GameObject previousWindow)
    {
        Enums.Window previous = Enums.Window.EpisodeSelector;

        if (previousWindow.CompareTag("buy_more_gems_dialog"))
        {
            previousWindow.SetActive(false);
        }

        if (UIManagerMenu.instance.TuningPanel.activeSelf)
        {
            previous = Enums.Window.Tuning;
        }
        else if (UIManagerMenu.instance.GaragePanel.activeSelf)
        {
            previous = Enums.Window.Garage;
        }
        else if (UIManagerMenu.instance.MainMenuPanel.activeSelf)
        {
            previous = Enums.Window.MainMenu;
        }

        UIManagerMenu.instance.ShowShop(previous);
    }

    /// <summary>
    /// Calls Shop.BuyCredits with a fixed ratio of 2 and adds value to Credits only when that call
    /// returns true. Stats are refreshed whether or not the purchase succeeded.
    /// </summary>
    public void OnCreditButtonClick(int value)
    {
        const float money_ratio = 2;
        if (Shop.BuyCredits(value, money_ratio))
        {
            PlayerProgression.Credits += value;
        }
        UIManagerMenu.instance.UpdateStats();
    }

    /// <summary>
    /// Starts an in-app purchase for the item; a null item does nothing.
    /// </summary>
    public void OnFullFuelButtonClick(PurchaseItem purchasableItem)
    {
        if (purchasableItem != null)
        {
            Shop.doIapPurchase(purchasableItem, false);
        }
    }

    /// <summary>
    /// Same as OnFullFuelButtonClick, but FuelDialog must also report that the tank can be filled.
    /// </summary>
    public void OnOneYuanFullFuelButtonClick(PurchaseItem purchasableItem) {
        if (purchasableItem != null && FuelDialog.Instance.CanFullFuelTank())
        {
            Shop.doIapPurchase(purchasableItem, false);
        }
    }

    /// <summary>
    /// UpdateStats runs right after the purchase call, whatever its result.
    /// </summary>
    public void OnPremiumCreditButtonClick(PurchaseItem purchasableItem)
    {
        if (purchasableItem != null)
        {
            Shop.doIapPurchase(purchasableItem, false);
        }
        UIManagerMenu.instance.UpdateStats();
    }

    /// <summary>
    /// Advances from the current window; only Garage, Tuning and MainMenu react, and any other
    /// window is ignored.
    /// </summary>
    public void OnNextButtonClick(ref Enums.UISounds currentSound)
    {
        switch (GameInfo.CurrentWindow)
        {
            case Enums.Window.Garage:
                if (GameInfo.CurrentVehicle.Bought)
                {
                    currentSound = Enums.UISounds.Splitter;
                    GameInfo.PreviousVehicle = GameInfo.CurrentVehicle;
                    UIManagerMenu.instance.HideGarage();
                    UIManagerMenu.instance.LoadTuning();
                }else
                {
                    // An unbought vehicle is looked up among the scene's CarItems by CarCode and
                    // handed to OnCarButtonClick, which decides between buying it and snapping the
                    // scroll to it. If no item matches, nothing happens.
                    CarItem[] carItems = GameObject.FindObjectsOfType<CarItem>();
                    foreach(var carItem in carItems)
                    {
                        if (carItem.CarCode == GameInfo.CurrentVehicle.GetID())
                        {
                            OnCarButtonClick(carItem, ref currentSound);
                            break;
                        }
                    }
                }
                break;
            case Enums.Window.Tuning:
                // The car prefab is re-parented under GarageSlot and moved onto its child named
                // Garage Slot before the panels switch. OnPreviousButtonClick does the same but
                // returns to the garage instead of the main menu.
                GameInfo.CarPrefab.transform.parent = GameInfo.GarageSlot.transform;
                GameInfo.CarPrefab.transform.position = GameInfo.GarageSlot.transform.FindChild("Garage Slot").position;
                UIManagerMenu.instance.HideTuning();
                UIManagerMenu.instance.LoadMainMenu();
                if (!PlayerProgression.ShopTutorialCompleted)
                    BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
                break;
            case Enums.Window.MainMenu:
                // Escape is blocked through the static instance while music fades out and a
                // coroutine fades to the episode selector. The shop tutorial advances here too if
                // it is unfinished.
                instance.BackButtonDisabled = true;
                currentSound = Enums.UISounds.Jingle;
                MenuSoundManager.instance.FadeOutMusic();
                StartCoroutine(UIManagerMenu.instance.FadeOut(GameInfo.CurrentWindow, Enums.Window.EpisodeSelector));
                if (!PlayerProgression.ShopTutorialCompleted)
                    BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
                break;
        }
    }

    /// <summary>
    /// Target of every delayed Invoke in this class. Player data is saved before the preloader
    /// scene loads, so changes the caller just made, such as fuel spent or the last episode, are
    /// stored first. Each caller sets GameInfo.NextScene before scheduling this.
    /// </summary>
    private void LoadGame()
    {
        BellariaUtils.SavePlayerData();
        Application.LoadLevel("PreloaderScene");
    }

    /// <summary>
    /// Same scene-switch sequence as OnSpinWheelClicked: set the windows and NextScene, toggle the
    /// curtain, block Escape, then load 0.75 s later.
    /// </summary>
    public void OnDailyChallengeButtonClicked()
    {
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        GameInfo.CurrentWindow = Enums.Window.Daily;
        GameInfo.NextScene = Enums.Scene.Daily;
        CurtainPanel.instance.Toggle();
        BackButtonDisabled = true;
        Invoke("LoadGame", 0.75f);
    }

    /// <summary>
    /// Backs out one step. Garage and Characters go to the main menu; Tuning parks the car in the
    /// garage slot and returns to the garage. Other windows are ignored.
    /// </summary>
    public void OnPreviousButtonClick()
    {
        switch (GameInfo.CurrentWindow)
        {
            case Enums.Window.Garage:
                UIManagerMenu.instance.HideGarage();
                UIManagerMenu.instance.LoadMainMenu();
                break;
            case Enums.Window.Characters:
                UIManagerMenu.instance.HideCharacters();
                UIManagerMenu.instance.LoadMainMenu();
                break;
            case Enums.Window.Tuning:
                GameInfo.CarPrefab.transform.parent = GameInfo.GarageSlot.transform;
                GameInfo.CarPrefab.transform.position = GameInfo.GarageSlot.transform.FindChild("Garage Slot").position;
                UIManagerMenu.instance.HideTuning();
                UIManagerMenu.instance.LoadGarage();
                break;
        }
    }

    /// <summary>
    /// Flips the SFX flag, tells the sound manager (passing PreviousWindow) and stores the flag
    /// through SetOption. It then shows the button's Disabled sprite when SFX is off. bool.ToString
    /// gives True or False, so the stored text is TRUE or FALSE.
    /// </summary>
    public void OnSFXButtonClick(GameObject go)
    {
        GameInfo.SFXEnabled = !GameInfo.SFXEnabled;
        MenuSoundManager.instance.ToggleSFX(GameInfo.PreviousWindow);
        BellariaUtils.SetOption("SFX_ENABLED", GameInfo.SFXEnabled.ToString().ToUpper());
        go.transform.FindChild("SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.SFXEnabled;
    }

    /// <summary>
    /// Same as OnSFXButtonClick, but for music, under the MUSIC_ENABLED key and the Music Sprite
    /// child.
    /// </summary>
    public void OnMusicButtonClick(GameObject go)
    {
        GameInfo.MusicEnabled = !GameInfo.MusicEnabled;
        MenuSoundManager.instance.ToggleMusic(GameInfo.PreviousWindow);
        BellariaUtils.SetOption("MUSIC_ENABLED", GameInfo.MusicEnabled.ToString().ToUpper());
        go.transform.FindChild("Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.MusicEnabled;
    }

    public void OnExitButtonClick()
    {        
        VkSDK.Instance.Exit(SDK_Exit_Event);
    }

    /// <summary>
    /// Callback that every exit path in this class passes to VkSDK.Exit. The application quits only
    /// when the SDK reports true; otherwise the menu stays open.
    /// </summary>
    private void SDK_Exit_Event(bool shouldExit) {
        if (shouldExit) {
            Application.Quit();
        }
    }

    /// <summary>
    /// A null item stands for the main menu's car button, which opens the garage only while the
    /// main menu is current. A tap on a car other than the current one just snaps the scroll to it.
    /// Tapping the current car opens the next screen if it is bought, or tries to buy it if not.
    /// </summary>
    public void OnCarButtonClick(CarItem carItem, ref Enums.UISounds currentSound)
    {
        if (carItem == null)
        {
            if (GameInfo.CurrentWindow == Enums.Window.MainMenu)
            {
                currentSound = Enums.UISounds.Splitter;
                UIManagerMenu.instance.HideMainMenu();
                UIManagerMenu.instance.LoadGarage();
                if (!PlayerProgression.ShopTutorialCompleted)
                    BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
            }
        }
        else
        {
            if (carItem.Vehicle == GameInfo.CurrentVehicle)
            {
                if (carItem.Vehicle.Bought)
                {
                    currentSound = Enums.UISounds.Splitter;
                    // The item's name carries a 1-based number; subtracting 1 gives the vehicle
                    // index, so a name parsed as 4 stores 3.
                    PlayerProgression.LastActiveVehicle = BellariaUtils.ParseNumber(carItem.name) - 1;
                    if (GameInfo.CurrentWindow == Enums.Window.Garage)
                    {
                        GameInfo.PreviousVehicle = GameInfo.CurrentVehicle;
                        UIManagerMenu.instance.HideGarage();
                        UIManagerMenu.instance.LoadTuning();
                        if (!PlayerProgression.ShopTutorialCompleted)
                        {
                            BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
                        }
                    }
                    else if (GameInfo.CurrentWindow == Enums.Window.MainMenu)
                    {
                        UIManagerMenu.instance.HideMainMenu();
                        UIManagerMenu.instance.LoadGarage();
                        if (!PlayerProgression.ShopTutorialCompleted)
                        {
                            BaseTutorialManager<TutorialShopManager>.Instance.ChangeState();
                        }
                    }
                }
                else
                {
                    // This check comes before any purchase attempt, and currentSound is left
                    // unchanged.
                    if (carItem.Vehicle.GetID() == Enums.Vehicle.Ninth) {
                        // 9th vehicle cannot be bought here.
                        return;
                    }

                    // The purchase key is "Vehicle" followed by the vehicle ID text. On success
                    // the car is marked bought, and its item, upgrade graphics and the stats
                    // display refresh.
                    if (Shop.PurchaseItem(carItem.CreditType, carItem.Vehicle.BasePrice, "Vehicle" + carItem.Vehicle.GetID().ToString()))
                    {
                        currentSound = Enums.UISounds.CashRegister;
                        carItem.Vehicle.Bought = true;
                        carItem.Refresh();
                        carItem.GetComponentInChildren<UpgradeGraphics>().SetUpgrades(true);
                        UIManagerMenu.instance.UpdateStats();
                    }
                    else
                    {
                        currentSound = Enums.UISounds.Default;

                        int price = carItem.Price;

                        switch (carItem.CreditType)
                        {
                            case Enums.CreditType.Credits:
                                // Converts the coin shortfall into whole gems at 10000 coins per
                                // gem, truncating, with a minimum of 1 gem, then rewrites the coin
                                // figure as gems times 10000. Price 35000 with 12000 credits gives
                                // a shortfall of 23000, 2 gems and 20000 coins shown. Price 5000
                                // with 4500 credits gives 500, which truncates to 0 gems, is
                                // raised to 1, and shows 10000 coins. The full price is passed to
                                // the dialog as well.
                                int coin_deficit = carItem.Price - PlayerProgression.Credits;
                                int gem_deficit = (int)(coin_deficit * 0.0001f);
                                if (gem_deficit <= 0) {
                                    gem_deficit = 1;
                                }
                                coin_deficit = gem_deficit * 10000;

                                UIManagerMenu.instance.ShowOutOfCoinsDialog(coin_deficit, gem_deficit, price);
                                break;
                            // For premium-priced cars the shop opens instead of a dialog, with
                            // Garage as the return window.
                            case Enums.CreditType.PremiumCredits:
                                UIManagerMenu.instance.ShowShop(Enums.Window.Garage);
                                break;
                        }
                    }
                }
            }
            else
            {
                HorizontalScroll<CarScroll>.instance.SetSnapPoint(carItem);
            }
        }
    }

    /// <summary>
    /// Same pattern as OnCarButtonClick, but for characters and with no null case or excluded ID.
    /// The current character is confirmed if bought, which returns to the main menu, or offered for
    /// purchase if not. Any other character is snapped to. A coin shortfall uses the same
    /// 10000-coins-per-gem conversion.
    /// </summary>
    public void OnCharacterButtonClick(CharacterItem characterItem, ref Enums.UISounds currentSound)
    {
        if (characterItem.Character == GameInfo.CurrentCharacter)
        {
            if (characterItem.Character.Bought)
            {
                currentSound = Enums.UISounds.Splitter;
                PlayerProgression.LastActiveCharacter = BellariaUtils.ParseNumber(characterItem.name) - 1;
                UIManagerMenu.instance.HideCharacters();
                UIManagerMenu.instance.LoadMainMenu();
                UIManagerMenu.instance.UpdateStats();
            }
            else
            {
                if (Shop.PurchaseItem(characterItem.CreditType, characterItem.Character.BasePrice, "Character" + characterItem.Character.ID.ToString()))
                {
                    currentSound = Enums.UISounds.CashRegister;
                    characterItem.Character.Bought = true;
                    characterItem.Refresh();
                    characterItem.GetComponentInChildren<UpgradeGraphics>().SetUpgrades(true);
                    UIManagerMenu.instance.UpdateStats();
                }
                else
                {
                    currentSound = Enums.UISounds.Default;
                    int price = characterItem.Price;
                    switch (characterItem.CreditType)
                    {
                        case Enums.CreditType.Credits:
                            int coin_deficit = characterItem.Price - PlayerProgression.Credits;
                            int gem_deficit = (int)(coin_deficit * 0.0001f);
                            if (gem_deficit <= 0)
                            {
                                gem_deficit = 1;
                            }
                            coin_deficit = gem_deficit * 10000;

                            UIManagerMenu.instance.ShowOutOfCoinsDialog(coin_deficit, gem_deficit, price);
                            break;
                        case Enums.CreditType.PremiumCredits:
                            UIManagerMenu.instance.ShowShop(Enums.Window.MainMenu);
                            break;
                    }
                }
            }
        }
        else
        {
            HorizontalScroll<CharacterScroll>.instance.SetSnapPoint(characterItem);
        }
    }

    /// <summary>
    /// Tutorial step that adds one top-speed upgrade to the current vehicle without calling Shop.
    /// It then refreshes the same views as OnUpgradeButtonClick except UpdateStats. IndexOf finds
    /// the vehicle by reference, so the current vehicle must be an element of
    /// PlayerProgression.Vehicles.
    /// </summary>
    public void OnShopTutorialUpgradeSpeedClick(ref Enums.UISounds currentSound)
    {
        currentSound = Enums.UISounds.UpgradeSound;
        GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
        int vehicleIndex = PlayerProgression.Vehicles.IndexOf(GameInfo.CurrentVehicle);
        PlayerProgression.Vehicles[vehicleIndex].TopSpeedUpgrades += 1;
        GameObject.Find("Tuning Panel").GetComponent<TuningPanel>().Refresh();
        foreach (UpgradeItem upgradeItem in GameObject.FindObjectsOfType<UpgradeItem>())
        {
            upgradeItem.Refresh();
        }
        GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().UpdateParts(GameInfo.CurrentVehicle);

        //update car setting
        GameObject.Find("show_car_settings").GetComponent<ShowCarSetting>().refresh();

        if (PlayerProgression.Vehicles[vehicleIndex].MaxUpgrade)
            StatsCounter_Menu.instance.AddMaxUpgrade();
    }

    /// <summary>
    /// Tutorial form of OnFreakStuffButtonClick: it makes the same item changes, but with no
    /// purchase, no freak-stuff stat count and no stats refresh.
    /// </summary>
    public void OnTutoialFreakStuffClick(FreakShopItem freakShopItem, ref Enums.UISounds currentSound)
    {
        FreakItem freakItem = GameInfo.GetFreakItem(freakShopItem.FreakItemCode);
        if (!freakShopItem.Bought)
        {
            currentSound = Enums.UISounds.CashRegister;
            freakItem.Buy = true;
            if (GameInfo.CurrentWindow == Enums.Window.Tuning)
            {
                GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
            }
            else if (freakShopItem.FreakItemCode == Enums.FreakItem.ExtraTime && GameInfo.CurrentWindow == Enums.Window.LevelPreview)
            {
                UIManagerMenu.instance.LevelPanel.transform.FindChild("Challenge 2/ExtraTime_Sparkles").localPosition = Vector3.zero;
                UIManagerMenu.instance.LevelPanel.transform.FindChild("Challenge 2/ExtraTime_Sparkles").GetComponent<ParticleSystem>().Play();
            }
        }
        else
        {
            // Once bought, an item whose shop MaxCount is 1 or less just sets Buy again and keeps
            // the caller's sound. A stackable item counts up to the FreakItem's own MaxCount.
            if (freakShopItem.MaxCount <= 1)
            {
                freakItem.Buy = true;
            }
            else
            {
                if (freakItem.Count < freakItem.MaxCount)
                {
                    currentSound = Enums.UISounds.CashRegister;
                    freakItem.Count += 1;
                }
            }
        }
        freakShopItem.Refresh();
    }

    /// <summary>
    /// Buys one level of the chosen upgrade for the current vehicle. The purchase key is
    /// "VehilceUpgrade" followed by the upgrade type, spelled as in the code. On success the
    /// matching counter goes up by one, sparkles play, and the tuning panel, every UpgradeItem, the
    /// car parts, the stats and the car settings view refresh. Reaching MaxUpgrade adds to the
    /// menu's max-upgrade stat.
    /// </summary>
    public void OnUpgradeButtonClick(UpgradeItem upgradeItem, ref Enums.UISounds currentSound)
    {
        if (Shop.PurchaseItem(upgradeItem.CreditType, upgradeItem.Price, "VehilceUpgrade" + upgradeItem.UpgradeType.ToString()))
        {
            currentSound = Enums.UISounds.UpgradeSound;
            GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
            int vehicleIndex = PlayerProgression.Vehicles.IndexOf(GameInfo.CurrentVehicle);
            switch (upgradeItem.UpgradeType)
            {
                case Enums.CarUpgrade.TopSpeed:
                    PlayerProgression.Vehicles[vehicleIndex].TopSpeedUpgrades += 1;
                    break;
                case Enums.CarUpgrade.Spin:
                    PlayerProgression.Vehicles[vehicleIndex].SpinUpgrades += 1;
                    break;
                case Enums.CarUpgrade.Suspension:
                    PlayerProgression.Vehicles[vehicleIndex].SuspensionUpgrades += 1;
                    break;
                case Enums.CarUpgrade.Tires:
                    PlayerProgression.Vehicles[vehicleIndex].TireUpgrades += 1;
                    break;
            }
            GameObject.Find("Tuning Panel").GetComponent<TuningPanel>().Refresh();
            foreach (UpgradeItem item in GameObject.FindObjectsOfType<UpgradeItem>())
            {
                item.Refresh();
            }
            GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().UpdateParts(GameInfo.CurrentVehicle);
            UIManagerMenu.instance.UpdateStats();

            //update car setting
            GameObject.Find("show_car_settings").GetComponent<ShowCarSetting>().refresh();

            if (PlayerProgression.Vehicles[vehicleIndex].MaxUpgrade)
                StatsCounter_Menu.instance.AddMaxUpgrade();

        }
        else
        {
            currentSound = Enums.UISounds.Default;

            // Coin shortfall uses the 10000-coins-per-gem conversion: price 15000 with 1000
            // credits gives 14000, which becomes 1 gem and 10000 coins. Premium prices open the
            // shop with Tuning as the return window.
            if (upgradeItem.CreditType == Enums.CreditType.Credits)
            {
                int coin_deficit = upgradeItem.Price - PlayerProgression.Credits;
                int gem_deficit = (int)(coin_deficit * 0.0001f);
                if (gem_deficit <= 0)
                {
                    gem_deficit = 1;
                }
                coin_deficit = gem_deficit * 10000;

                UIManagerMenu.instance.ShowOutOfCoinsDialog(coin_deficit, gem_deficit, upgradeItem.Price);
            }
            else if (upgradeItem.CreditType == Enums.CreditType.PremiumCredits)
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.Tuning);
            }
        }
    }

    public void OnFreakStuffButtonClick(FreakShopItem freakShopItem, ref Enums.UISounds currentSound)
    {
        if (Shop.PurchaseItem(freakShopItem.CreditType, freakShopItem.Price, "Item" + freakShopItem.FreakItemCode.ToString()))
        {
            FreakItem freakItem = GameInfo.GetFreakItem(freakShopItem.FreakItemCode);
            // A first purchase sets Buy and plays sparkles: on the tuning screen, or on the
            // ExtraTime sparkles under Challenge 2 of the level panel while a level is previewed.
            // Stackable items bought again count up to their maximum: Count 2 of 3 becomes 3, and
            // at 3 further taps change nothing.
            if (!freakShopItem.Bought)
            {
                currentSound = Enums.UISounds.CashRegister;
                freakItem.Buy = true;
                if (GameInfo.CurrentWindow == Enums.Window.Tuning)
                {
                    GameObject.Find("Sparkles").GetComponent<ParticleSystem>().Play();
                }
                else if (freakShopItem.FreakItemCode == Enums.FreakItem.ExtraTime && GameInfo.CurrentWindow == Enums.Window.LevelPreview)
                {
                    UIManagerMenu.instance.LevelPanel.transform.FindChild("Challenge 2/ExtraTime_Sparkles").localPosition = Vector3.zero;
                    UIManagerMenu.instance.LevelPanel.transform.FindChild("Challenge 2/ExtraTime_Sparkles").GetComponent<ParticleSystem>().Play();
                }
            }
            else
            {
                if (freakShopItem.MaxCount <= 1)
                {
                    freakItem.Buy = true;
                }
                else
                {
                    if (freakItem.Count < freakItem.MaxCount)
                    {
                        currentSound = Enums.UISounds.CashRegister;
                        freakItem.Count += 1;
                    }
                }
            }

            // Counted on every successful purchase, whichever branch above ran.
            StatsCounter_Menu.instance.AddFreakStuffCount();

            freakShopItem.Refresh();

            UIManagerMenu.instance.UpdateStats();
        }
        else
        {
            currentSound = Enums.UISounds.Default;
            // On failure the shop opens, returning to the episode selector when that was the
            // previous window and to Tuning otherwise.
            if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.EpisodeSelector);
            }
            else
            {
                UIManagerMenu.instance.ShowShop(Enums.Window.Tuning);
            }
        }
    }

    /// <summary>
    /// Static, so it needs no MenuEvents instance. The new-achievement notice shows whenever
    /// AchievementManager.IsCompleted returns an achievement for these stats.
    /// </summary>
    public static void UpdateAchievements(Stats stats)
    {
        Achievement achievement = AchievementManager.IsCompleted(stats);
        if (achievement != null)
        {
            UIManagerMenu.instance.ShowNewAchievement();
        }
    }

    /// <summary>
    /// Only the Car, Character and FreakStuff tabs are forwarded; any other tab value is ignored.
    /// </summary>
    public void TabButtonClick(Enums.Tab tab)
    {
        switch (tab)
        {
            case Enums.Tab.Car:
                UIManagerMenu.instance.ChangeTab(tab);
                break;
            case Enums.Tab.Character:
                UIManagerMenu.instance.ChangeTab(tab);
                break;
            case Enums.Tab.FreakStuff:
                UIManagerMenu.instance.ChangeTab(tab);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets challenge mode and loads the preloader at once; unlike the LoadGame path, it neither
    /// saves nor waits.
    /// </summary>
    public void ChallengeButtonClick()
    {
        GameInfo.CurrentGameMode = Enums.GameMode.Challenge;
        GameInfo.NextScene = Enums.Scene.Game;
        Application.LoadLevel("PreloaderScene");
    }

    public void OnDailyDropDownClicked(GameObject go)
    {
        go.GetComponent<DropDown>().Toggle();
    }

    public void BuyFreakStuffButtonClick(FreakItem freakItem)
    {
    }

    public void OnFuelButtonClick()
    {
        UIManagerMenu.instance.ShowFuelWindow();
    }

    /// <summary>
    /// The window opens before the achievement tutorial advances, for as long as that tutorial is
    /// unfinished.
    /// </summary>
    public void OnStatsButtonClick()
    {
        UIManagerMenu.instance.ShowStatsWindow();
        if (!PlayerProgression.AchievementTutorialCompleted)
            BaseTutorialManager<TutorialAchievementManager>.Instance.ChangeState();
    }

    /// <summary>
    /// Leaves the episode selector for the tuning screen through a fade coroutine, fading music in
    /// and blocking Escape during the transition.
    /// </summary>
    public void OnGarageButtonClick()
    {
        BackButtonDisabled = true;
        MenuSoundManager.instance.FadeInMusic();
        StartCoroutine(UIManagerMenu.instance.FadeOut(Enums.Window.EpisodeSelector, Enums.Window.Tuning));
    }

    /// <summary>
    /// Pays the next achievement prize level in premium credits and records it. The prize is read
    /// at index LevelsReclaimed before that counter is incremented, so with 0 levels reclaimed
    /// PrizeLevels[0] is paid and the counter becomes 1. componentParameter must be an
    /// AchievementItem and objectParameter an Achievement, because the as casts give null
    /// otherwise.
    /// </summary>
    public void OnReclaimButtonClicked(object objectParameter, Component componentParameter)
    {
        var achievementItem = componentParameter as AchievementItem;
        var objectAchievement = objectParameter as Achievement;
        int gotReward = achievementItem.Achievement.PrizeLevels[achievementItem.Achievement.LevelsReclaimed];

        BellariaUtils.AddPremiumCredits(gotReward);

        bool found = false;
        // The loop does not stop at the first match, so every Reclaims record of this achievement
        // type goes up by one. If none matches, a new record starting at level 1 is added.
        foreach(Reclaim record in PlayerProgression.Reclaims) {
            if (record.AchievementType == objectAchievement.AchievementType) 
            {
                ++record.Level ;
                found = true;
            }
        }

        if (!found) {
            PlayerProgression.Reclaims.Add(new Reclaim(){
                AchievementType = objectAchievement.AchievementType, 
                Level = 1 // level starts from 1
            });
        }

        ++ achievementItem.Achievement.LevelsReclaimed;

        achievementItem.RefreshItem();
        UIManagerMenu.instance.UpdateStats();

        if (!PlayerProgression.AchievementTutorialCompleted)
            BaseTutorialManager<TutorialAchievementManager>.Instance.ChangeState();
    }

    public void OnCheckBoxClick(GameObject go)
    {
        if (go.GetComponent<CheckBox>() != null)
        {
            go.GetComponent<CheckBox>().Toggle();
        }
    }

    /// <summary>
    /// Finds the FacebookShare component on this object or one of its parents and hides that share
    /// window.
    /// </summary>
    public void OnShareCancelButtonClicked(GameObject go)
    {
        GameObject sender = go.transform.GetComponentInParent<FacebookShare>().gameObject;
        if (sender != null)
        {
            UIManagerMenu.instance.HideShareWindow(sender);
        }
    }

    /// <summary>
    /// Spends gems to cover a coin shortfall shown in a GemDialog. The dialog is hidden before the
    /// purchase. On success CoinsMissing is added to Credits; otherwise the buy-gems confirmation
    /// opens. Any other component only refreshes the stats. The sound is returned here rather than
    /// passed by ref.
    /// </summary>
    public Enums.UISounds OnUseGemsButtonClicked(Component item)
    {
        Enums.UISounds currentSound = Enums.UISounds.Default;
        if (item != null && item is GemDialog)
        {
            var dialog = item as GemDialog;
            UIManagerMenu.instance.HideOutOfCoinsDialog();
            if (Shop.PurchaseItem(Enums.CreditType.PremiumCredits, dialog.GemsNeeded, "Credit" + dialog.CoinsMissing.ToString()))
            {
                currentSound = Enums.UISounds.CashRegister;
                PlayerProgression.Credits += dialog.CoinsMissing;
            }
            else
            {
                currentSound = Enums.UISounds.Default;
                UIManagerMenu.instance.ShowBuyGemConfirmation();
            }
        }
        UIManagerMenu.instance.UpdateStats();
        return currentSound;
    }

    public void OnAchievementsTabClicked()
    {
        UIManagerMenu.instance.ShowAchievementsTab();
    }

    public void OnStatsTabClicked()
    {
        UIManagerMenu.instance.ShowStatsTab();
    }

    /// <summary>
    /// Runs every 0.5 s from Start. When the timer from UpdateFuelTimer is negative, one unit of
    /// fuel is added and LastRefuel becomes now minus that timer. Because the timer is negative
    /// this is later than now: a timer of -3 s gives now plus 3 s. At most one unit is added per
    /// tick.
    /// </summary>
    private void TimedEvents()
    {
        TimeSpan fuelTimer = BellariaUtils.UpdateFuelTimer();

        if (fuelTimer < new TimeSpan(0, 0, 0))
        {
            PlayerProgression.Fuel += 1;
            PlayerProgression.LastRefuel = DateTime.Now - fuelTimer;
            UIManagerMenu.instance.UpdateStats();
        }
    }

    /// <summary>
    /// Hides every sprite under the shared car prefab when this component is disabled, for example
    /// when the menu scene unloads; the prefab stays referenced by GameInfo.
    /// </summary>
    private void OnDisable()
    {
        if (GameInfo.CarPrefab != null)
        {
            foreach (SpriteRenderer spriteRenderer in GameInfo.CarPrefab.transform.GetComponentsInChildren<SpriteRenderer>())
            {
                spriteRenderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Parks the car back in the garage slot only when both exist and the car's parent is not
    /// tagged car_button; the car must have a parent, because that parent's tag is read. It then
    /// blocks Escape, fades music in and fades from the episode selector to the main menu.
    /// </summary>
    public void OnBackToMainMenuButtonClick()
    {
        if (GameInfo.CarPrefab != null && GameInfo.GarageSlot != null && !GameInfo.CarPrefab.transform.parent.CompareTag("car_button"))
        {
            GameInfo.CarPrefab.transform.parent = GameInfo.GarageSlot.transform;
            GameInfo.CarPrefab.transform.position = GameInfo.GarageSlot.transform.FindChild("Garage Slot").position;
        }
        BackButtonDisabled = true;
        MenuSoundManager.instance.FadeInMusic();
        StartCoroutine(UIManagerMenu.instance.FadeOut(Enums.Window.EpisodeSelector, Enums.Window.MainMenu));
    }

    /// <summary>
    /// Opens the characters panel from the main menu and re-enables Escape, so the Characters case
    /// in Update can close it. The character tutorial advances if it is unfinished.
    /// </summary>
    public void OnCharacterButtonClick()
    {
        BackButtonDisabled = false;
        UIManagerMenu.instance.HideMainMenu();
        UIManagerMenu.instance.ShowCharacters();

        if (!PlayerProgression.CharacterTutorialCompleted)
        {
            BaseTutorialManager<TutorialCharacterManager>.Instance.ChangeState();
        }
    }

    /// <summary>
    /// Re-enables Escape, so the Signin case in Update can close the panel.
    /// </summary>
    public void OnSigninPanelButtonClick()
    {
        BackButtonDisabled = false;
        UIManagerMenu.instance.HideMainMenu();
        UIManagerMenu.instance.ShowSigninPanel();
    }

    public void OnSigninButtonClick()
    {
        SigninPanel.Instance.SignButtonClick();
        UIManagerMenu.instance.UpdateStats();
    }

    public void OnEventsClicked()
    {
        UIManagerMenu.instance.ShowEventWindow();
    }

    /// <summary>
    /// The id picks both the event content shown and the tab the scroll snaps to.
    /// </summary>
    public void OnEventTabClicked(int id)
    {
        event_Panel.instance.ShowEventContent(id);
        HorizontalScroll<event_tabs_scroll>.instance.SelectSnapPoint(id);
    }

    /// <summary>
    /// Moves to the previous character, stopping at index 0. A character missing from the list
    /// gives -1 from IndexOf, which this check treats as already at the start.
    /// </summary>
    public void OnPreviousCharacterClick()
    {
        int index = PlayerProgression.Characters.IndexOf(GameInfo.CurrentCharacter);
        if (index > 0)
        {
            GameInfo.CurrentCharacter = PlayerProgression.Characters[index - 1];
            HorizontalScroll<CharacterScroll>.instance.SetSnapPoint(GameInfo.CurrentCharacter);
        }
    }

    /// <summary>
    /// Moves to the next character, stopping at the last index. A current character missing from
    /// the list gives -1, which passes the check and selects index 0.
    /// </summary>
    public void OnNextCharacterClick()
    {
        int index = PlayerProgression.Characters.IndexOf(GameInfo.CurrentCharacter);
        if (index < PlayerProgression.Characters.Count - 1)
        {
            GameInfo.CurrentCharacter = PlayerProgression.Characters[index + 1];
            HorizontalScroll<CharacterScroll>.instance.SetSnapPoint(GameInfo.CurrentCharacter);
        }
    }

    /// <summary>
    /// Passes a step of -1 here and 1 in OnNextEventTabClick to SetSnapPoint, whereas
    /// OnEventTabClicked passes a tab id to SelectSnapPoint.
    /// </summary>
    public void OnPreviousEventTabClick()
    {
        HorizontalScroll<event_tabs_scroll>.instance.SetSnapPoint(-1);
    }

    public void OnNextEventTabClick()
    {
        HorizontalScroll<event_tabs_scroll>.instance.SetSnapPoint(1);
    }

    /// <summary>
    /// Confirms or buys the character shown in the characters panel. A bought character is stored
    /// as LastActiveCharacter by its list index, found with FindIndex and Equals, and as
    /// previousCharacter before the main menu loads.
    /// </summary>
    public void OnSelectCharacterClick(ref Enums.UISounds currentSound)
    {
        Character c = GameInfo.CurrentCharacter;
        if (c.Bought)
        {
            currentSound = Enums.UISounds.Splitter;
            PlayerProgression.LastActiveCharacter =
                PlayerProgression.Characters.FindIndex(x => x.Equals(c));
            GameInfo.previousCharacter = GameInfo.CurrentCharacter;
            UIManagerMenu.instance.HideCharacters();
            UIManagerMenu.instance.LoadMainMenu();
            UIManagerMenu.instance.UpdateStats();
        }
        else
        {
            if (Shop.PurchaseItem(c.CreditType, c.BasePrice, "Character" + c.ID.ToString()))
            {
                currentSound = Enums.UISounds.CashRegister;
                c.Bought = true;

                // If character 2 and vehicle 7 are both owned after this purchase, gift pack 1003
                // is marked bought. buyGiftPack grants exactly this pair under 1003 and returns
                // early for a bought pack.
                if (PlayerProgression.Characters[2].Bought && PlayerProgression.Vehicles[7].Bought)
                {
                    GameInfo.getGiftPack(1003).bought = true;
                }

                HorizontalScroll<CharacterScroll>.instance.SetCharacterInfo(
                    PlayerProgression.Characters.FindIndex(x => x.Equals(c)));
                UIManagerMenu.instance.UpdateStats();
                if (!PlayerProgression.CharacterTutorialCompleted)
                {
                    BaseTutorialManager<TutorialCharacterManager>.Instance.ChangeState();
                }
            }
            else
            {
                currentSound = Enums.UISounds.Default;
                switch (c.CreditType)
                {
                    case Enums.CreditType.Credits:
                        // Same conversion as the other purchases, based on BasePrice: price 8000
                        // with 2000 credits gives 6000, which becomes 1 gem and 10000 coins.
                        int coin_deficit = c.BasePrice - PlayerProgression.Credits;
                        int gem_deficit = (int)(coin_deficit * 0.0001f);
                        if (gem_deficit <= 0)
                        {
                            gem_deficit = 1;
                        }
                        coin_deficit = gem_deficit * 10000;

                        UIManagerMenu.instance.ShowOutOfCoinsDialog(coin_deficit, gem_deficit, c.BasePrice);
                        break;
                    case Enums.CreditType.PremiumCredits:
                        UIManagerMenu.instance.ShowShop(Enums.Window.MainMenu);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Sells an event gift pack once; a pack already marked bought is ignored. Packs 1002 and 1003
    /// each unlock a fixed vehicle and character, make them current and refresh the event panel;
    /// other product IDs do nothing. shopItem supplies the credit type and price and must be
    /// non-null for these two packs. A failed purchase goes through gotoBuyGem.
    /// </summary>
    public void buyGiftPack(int packID, ShopItem shopItem = null)
    {
        GiftPack pack = GameInfo.getGiftPack(packID);

        if (pack.bought)
            return;

        switch (pack.productId)
        {
            case 1002:
                if (Shop.PurchaseItem(shopItem.CreditType, shopItem.Price, "Event_Panda"))
                {

                    PlayerProgression.Vehicles[6].Bought = true;
                    GameInfo.CurrentVehicle = PlayerProgression.Vehicles[6];

                    PlayerProgression.Characters[1].Bought = true;//Panda
                    GameInfo.CurrentCharacter = PlayerProgression.Characters[1];

                    pack.bought = true;
                    event_Panel.instance.SetEventContent(1002);

                    if (UIManagerMenu.instance != null)
                    {
                        UIManagerMenu.instance.UpdateStats();
                    }
                }
                else
                {
                    instance.gotoBuyGem();
                }
                break;
            case 1003:
                if (Shop.PurchaseItem(shopItem.CreditType, shopItem.Price, "Event_F1"))
                {

                    PlayerProgression.Vehicles[7].Bought = true;
                    GameInfo.CurrentVehicle = PlayerProgression.Vehicles[7];

                    PlayerProgression.Characters[2].Bought = true;
                    GameInfo.CurrentCharacter = PlayerProgression.Characters[2];


                    pack.bought = true;
                    event_Panel.instance.SetEventContent(1003);

                    if (UIManagerMenu.instance != null)
                    {
                        UIManagerMenu.instance.UpdateStats();
                    }
                }
                else
                {
                    instance.gotoBuyGem();
                }
                break;
        }
    }

    /// <summary>
    /// The event window is hidden and the main menu loaded first; the shop opens last, with
    /// MainMenu as its return window.
    /// </summary>
    public void gotoBuyGem()
    {
        UIManagerMenu.instance.HideEventWindow();
        UIManagerMenu.instance.LoadMainMenu();
        UIManagerMenu.instance.ShowShop(Enums.Window.MainMenu);
    }

    /// <summary>
    /// The reclaim count on the gift pack goes up before RefreshEvents runs, so the claimable total
    /// it shows already includes this claim. The item and the event content refresh afterwards.
    /// </summary>
    public void claimEventReward(int giftID, EventItem item)
    {
        GiftPack pack = GameInfo.getGiftPack(giftID);

        ++pack.reclaimed;
        item.reClaimRewards();

        RefreshEvents();
        item.Refresh();

        event_Panel.instance.SetEventContent(giftID);
    }

    public void OnFriendShareClicked()
    {
        VkSDK.Instance.FriendShare(DDService.OnMenuSharedFinished);
    }

    public void OnWeiXinShareClicked()
    {
        VkSDK.Instance.WeiXinShare(DDService.OnMenuSharedFinished);
    }

    /// <summary>
    /// Pays coins to raise the current character by one level, and only below MaxLevel. The price
    /// is the experience still missing for the current level times Constants.CreditUpgradeRate. For
    /// example, level 2 with ExpForUpgrade[1] = 500 and CurrentExp 200 costs 300 times that rate.
    /// Character ID 0 at level 1 costs 0.
    /// </summary>
    public void CharacterLevelUp_Credit(ref Enums.UISounds currentSound)
    {
        if (GameInfo.CurrentCharacter.CurrentLevel < GameInfo.CurrentCharacter.MaxLevel)
        {
            int price = 0;
            if (GameInfo.CurrentCharacter.ID != 0 || GameInfo.CurrentCharacter.CurrentLevel != 1)
            {
                price = (GameInfo.CurrentCharacter.ExpForUpgrade[GameInfo.CurrentCharacter.CurrentLevel - 1] - GameInfo.CurrentCharacter.CurrentExp) * Constants.CreditUpgradeRate;
            }
            if (Shop.PurchaseItem(Enums.CreditType.Credits, price, "CharacterLevelUp"))
            {
                // On success the level rises by one. Reaching MaxLevel fills experience to the
                // last threshold and adds to the max-level stat; otherwise experience restarts at
                // 0. currentSound keeps the value the caller passed.
                GameInfo.CurrentCharacter.CurrentLevel += 1;
                if (GameInfo.CurrentCharacter.CurrentLevel >= GameInfo.CurrentCharacter.MaxLevel)
                {
                    StatsCounter_Menu.instance.AddMaxLevelCount();
                    GameInfo.CurrentCharacter.CurrentExp = GameInfo.CurrentCharacter.ExpForUpgrade[GameInfo.CurrentCharacter.MaxLevel - 1];
                }
                else
                {
                    GameInfo.CurrentCharacter.CurrentExp = 0;
                }

                HorizontalScroll<CharacterScroll>.instance.SetCharacterInfo(
                    PlayerProgression.Characters.FindIndex(x => x.Equals(GameInfo.CurrentCharacter)));
                UIManagerMenu.instance.UpdateStats();

                if (!PlayerProgression.CharacterTutorialCompleted)
                {
                    BaseTutorialManager<TutorialCharacterManager>.Instance.ChangeState();
                }
            }
            else
            {
                currentSound = Enums.UISounds.Default;

                // The shortfall uses the same gem conversion, but the characters panel closes and
                // the main menu loads before the out-of-coins dialog shows.
                int coin_deficit = price - PlayerProgression.Credits;
                int gem_deficit = (int)(coin_deficit * 0.0001f);
                if (gem_deficit <= 0)
                {
                    gem_deficit = 1;
                }
                coin_deficit = gem_deficit * 10000;

                UIManagerMenu.instance.HideCharacters();
                UIManagerMenu.instance.LoadMainMenu();
                UIManagerMenu.instance.ShowOutOfCoinsDialog(coin_deficit, gem_deficit, price);
            }
        }
    }

    /// <summary>
    /// Jumps straight to MaxLevel for a fixed premium cost and sets experience to the last
    /// threshold. A failed purchase opens the shop with MainMenu as the return window.
    /// </summary>
    public void CharacterLevelUp_PremiumCredit(ref Enums.UISounds currentSound)
    {
        if (GameInfo.CurrentCharacter.CurrentLevel < GameInfo.CurrentCharacter.MaxLevel)
        {
            if (Shop.PurchaseItem(Enums.CreditType.PremiumCredits, Constants.PremiumCreditUpgradeCost, "CharacterMaxLevel"))
            {
                currentSound = Enums.UISounds.CashRegister;
                GameInfo.CurrentCharacter.CurrentLevel = GameInfo.CurrentCharacter.MaxLevel;
                GameInfo.CurrentCharacter.CurrentExp = GameInfo.CurrentCharacter.ExpForUpgrade[GameInfo.CurrentCharacter.MaxLevel - 1];
                HorizontalScroll<CharacterScroll>.instance.SetCharacterInfo(
                    PlayerProgression.Characters.FindIndex(x => x.Equals(GameInfo.CurrentCharacter)));
                UIManagerMenu.instance.UpdateStats();
                StatsCounter_Menu.instance.AddMaxLevelCount();
            }
            else
            {
                currentSound = Enums.UISounds.Default;
                UIManagerMenu.instance.ShowShop(Enums.Window.MainMenu);
            }
        }
    }

    /// <summary>
    /// button.Parameter is a 0-based index into PlayerProgression.Vehicles. On success the level
    /// dialog's recommended vehicle refreshes. On failure the shop opens with EpisodeSelector as
    /// the return window, whichever currency the vehicle uses.
    /// </summary>
    public void LevelDialogBuyVehicle(Button button, ref Enums.UISounds currentSound)
    {
        Vehicle selectedVehicle = PlayerProgression.Vehicles[button.Parameter];
        if(Shop.PurchaseItem(selectedVehicle.CreditType, selectedVehicle.BasePrice, "Vehicle" + selectedVehicle.GetID().ToString()))
        {
            PlayerProgression.Vehicles[button.Parameter].Bought = true;
            currentSound = Enums.UISounds.CashRegister;
            UIManagerMenu.instance.UpdateStats();
            UIManagerMenu.instance.LevelPanel.GetComponent<LevelDialog>().SetRecommendVehicle();
        }
        else
        {
            currentSound = Enums.UISounds.Default;
            UIManagerMenu.instance.ShowShop(Enums.Window.EpisodeSelector);
        }
    }

    /// <summary>
    /// Switches the current vehicle only to a different vehicle that is already bought; the sound
    /// is Default in every case.
    /// </summary>
    public void LevelDialogChooseVehicle(Button button, ref Enums.UISounds currentSound)
    {
        Vehicle selectedVehicle = PlayerProgression.Vehicles[button.Parameter];
        if (selectedVehicle.Bought && GameInfo.CurrentVehicle != selectedVehicle)
        {
            GameInfo.CurrentVehicle = selectedVehicle;
            currentSound = Enums.UISounds.Default;
            UIManagerMenu.instance.UpdateStats();
            UIManagerMenu.instance.LevelPanel.GetComponent<LevelDialog>().SetRecommendVehicle();
        }
        else
        {
            currentSound = Enums.UISounds.Default;
        }
    }

    public void onShowCurtainOptionClicked()
    {
        UIManagerMenu.instance.showCurtainOptions();
    }

    public void onServeClicked()
    {
        VkSDK.Instance.customService();
    }

    /// <summary>
    /// Adds up what checkUp returns for each LevelComplete and ThreeStar event, passing the
    /// player's matching stat and the reclaim count of gift pack 2001 or 2002. The total is shown
    /// as the claimable count. An event whose gift pack is missing adds nothing, and so does any
    /// other event type.
    /// </summary>
    public void RefreshEvents()
    {
        int displayAmount = 0;
        foreach (baseEvent e in AchievementManager.events)
        {
            switch (e.eventType)
            {
                case Enums.Event.LevelComplete:
                    if (GameInfo.getGiftPack(2001) != null)
						displayAmount += e.checkUp(PlayerProgression.Stats.LevelComplete, GameInfo.getGiftPack(2001).reclaimed);
                    break;
                case Enums.Event.LevelThreeStar:
                    if (GameInfo.getGiftPack(2002) != null)
						displayAmount += e.checkUp(PlayerProgression.Stats.ThreeStar, GameInfo.getGiftPack(2002).reclaimed);
                    break;
            }
        }
        
        UIManagerMenu.instance.showCanClaimEventAmount(displayAmount);
    }
    
    /// <summary>
    /// Same pattern as onWatchADButtonClicked, gated by ShopDialog's gem-ad check; the coin and
    /// sign-in versions below follow it too.
    /// </summary>
    public void OnGemADRequestButtonClicked() {
        if (ShopDialog.Instance.CanWatchGemAD()) {
            VkSDK.Instance.RequestAD(ShopDialog.Instance.WatchGemADCallback);
        }
        else if (!VkSDK.Instance.CanShowAD()) {
            UIManagerMenu.instance.ShowNoADDialog();
        }
    }

    public void OnCoinADRequestButtonClicked() {
        if (ShopDialog.Instance.CanWatchCoinAD())
        {
            VkSDK.Instance.RequestAD(ShopDialog.Instance.WatchCoinADCallback);
        }
        else if (!VkSDK.Instance.CanShowAD())
        {
            UIManagerMenu.instance.ShowNoADDialog();
        }
    }

    public void OnSignInWatchADButtonClicked()
    {
        if (SigninPanel.Instance.CanShareReward()) {
            VkSDK.Instance.RequestAD(DDService.OnShareFinished);
        }
        else if (!VkSDK.Instance.CanShowAD()) {
            UIManagerMenu.instance.ShowNoADDialog();
        }
    }

    /// <summary>
    /// Same scene-switch sequence as OnDailyChallengeButtonClicked, with the spin wheel as the next
    /// scene.
    /// </summary>
    public void OnSpinWheelClicked()
    {
        GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
        GameInfo.CurrentWindow = Enums.Window.SpinWheel;
        GameInfo.NextScene = Enums.Scene.SpinWheel;
        CurtainPanel.instance.Toggle();
        BackButtonDisabled = true;
        Invoke("LoadGame", 0.75f);
    }

    public void OnMainMenuShareButtonClicked() {
        UIManagerMenu.instance.ShowMenuShareDialog();
    }

    #endregion
}
