/*
 * Drives the menu scene's panels and dialogs, and records where the player is in
 * GameInfo.CurrentWindow and GameInfo.PreviousWindow. Start finds the map holder, then SetupUI
 * opens the panel that matches the stored window, first initializing the game if PlayerProgression
 * is not yet initialized. It then refreshes the stats bars and the menu events. Most Show methods
 * copy CurrentWindow into PreviousWindow before setting their own window, and the matching Hide
 * methods copy it back, so only one level of "back" is remembered. The FadeOut and FadeIn
 * coroutines chain a fader sprite to switch between the main menu, tuning and the episode
 * selector. Tuning borrows the car object from the garage panel by reparenting it, and keeps its
 * old parent in GameInfo.GarageSlot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine;
using UnityEngine.UI;

public class UIManagerMenu : MonoBehaviour
{
	#region INSTANCE
	/// <summary>
	/// Backing field for the lazily resolved singleton.
	/// </summary>
	private static UIManagerMenu _instance;
	/// <summary>
	/// Looks up the scene's UIManagerMenu on first access, or again once the cached object has been
	/// destroyed, since Unity's null check is then true. Returns null if the scene has none.
	/// </summary>
	public static UIManagerMenu instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<UIManagerMenu>();
			}

			return _instance;
		}
	}
	#endregion

	#region PUBLIC MEMBERS
	/// <summary>
	/// Scene references assigned in the inspector. The methods below switch them on and off and
	/// look up their children by hard-coded path names.
	/// </summary>
	public MapSlider MapSlider;

	//Container
	public GameObject Background;
	public GameObject EpisodePanel;
	public GameObject GaragePanel;
	public GameObject CharacterPanel;
	public GameObject TuningPanel;
	public GameObject OptionsPanel;
	public GameObject ShopPanel;
    public GameObject MainMenuPanel;
    public GameObject EventPanel;

	public GameObject OutOfOrderMask;
	public GameObject TopBar;
	public GameObject BottomBar;
	public GameObject TabContainer;

	public GameObject LevelPanel;
	public GameObject BossPanel;
	public GameObject EndlessPanel;

	public GameObject StatsPanel;
    public GameObject FuelPanel;
	public GameObject SigninPanel;
	public GameObject RewardDialog;
	public GameObject DailyChallengeDropDown;
	public GameObject NotificationDialog;
	public GameObject StatsContainer;
	public GameObject FuelContainer;
	public GameObject OutOfCoinsDialog;
	public GameObject BuyGemsDialog;
	public GameObject NextButton;
	public GameObject PreviousButton;
	public GameObject ExtraButton;
	public GameObject Fader;
	public GameObject LoadingMask;
	public GameObject PurchaseFailedDialog;
	public GameObject NoticeDialog;
	public GameObject NoADDialog;
	public GameObject MenuShareDialog;
	public GameObject menuShareButton;
	public GameObject ExitConfirmationDialog;
	public NotificationBox notificationBox;
	public TextMesh CreditsText;
	public TextMesh PremiumCreditsText;

	public TextMesh GooglePlayConnectButton;
	public TextMesh CanClaimEventAmount;
	public Sprite GooglePlayConnect;
	public Sprite GooglePlayDisconnect;
	public GameObject GooglePlayConnectButtonGO;

	/// <summary>
	/// Shared icon sheet, indexed directly: UpdateTabs uses 5 for the selected tab and 4 for the
	/// others, LoadGarage and LoadTuning use 0, 3 and 8 for bottom-bar icons, and LoadMainMenu uses
	/// 1. It therefore needs at least nine entries.
	/// </summary>
	public Sprite[] ExtraIcons;
	public Sprite[] UpgradeSprites;
	public Sprite[] StarIcons;
	public Sprite[] CheckpointIcons;

	/// <summary>
	/// Set in Start to the "Map Holder" child of EpisodePanel.
	/// </summary>
	public Transform MapHolder { get; set; }
	#endregion

	#region PRIVATE MEMBERS
	/// <summary>
	/// Tab buttons and their content roots. LoadTuning looks them up each time it runs, and
	/// UpdateTabs needs them to be assigned.
	/// </summary>
	private GameObject carTab;
	private GameObject carTabContent;
	private GameObject characterTab;
	private GameObject characterTabContent;
	private GameObject freakStuffTab;
	private GameObject freakStuffTabContent;
	private GameObject carPrefab;
	private GameObject bossAvailableContainer;
	private GameObject bossNotAvailableContainer;
	private Sprite mask;
	#endregion

	#region Extra Property
	public bool FacebookFriendsReady { get; set; }
	#endregion

	// Use this for initialization
	void Start()
	{
		// MapHolder is resolved before SetupUI runs. UpdateStats comes after SetupUI, which may
		// call BellariaUtils.InitGame, because it reads the current character and the fuel values.
		MapHolder = this.EpisodePanel.transform.FindChild("Map Holder");
		SetupUI();
		UpdateStats();
		MenuEvents.instance.RefreshEvents();
    }

	#region NAVIGATION/HELPER METHODS
	private void SetupUI()
	{
		// Chooses the first panel from the window remembered from the last scene. Daily falls back
		// to the episode selector, and Game falls back to tuning.
		switch (GameInfo.CurrentWindow)
		{
			case Enums.Window.Start:
			{
				if (!PlayerProgression.Initialized)
				{
					BellariaUtils.SetFrameCap();
					BellariaUtils.InitGame();
				}

				LoadStartScreen(true);
				break;
			}
			case Enums.Window.EpisodeSelector:
			{
				LoadEpisodeSelector();
				break;
			}
			case Enums.Window.Daily:
			{
				LoadEpisodeSelector();
				break;
			}
			case Enums.Window.Garage:
			{
				LoadGarage();
				break;
			}
			case Enums.Window.Tuning:
			{
				LoadTuning();
				break;
			}
			case Enums.Window.Game:
			{
				LoadTuning();
				break;
			}
			case Enums.Window.MainMenu:
			{
				LoadMainMenu();
				break;
			}
			// Any other window, such as one set at startup, is treated as a fresh launch. If
			// progression is not initialized, the loaded scene index is mapped to a window before
			// InitGame runs. Scenes other than the three listed leave CurrentWindow unchanged.
			default:
			{
				if (!PlayerProgression.Initialized)
				{
					switch (Application.loadedLevel)
					{
						case (int)Enums.Scene.Splash:
							GameInfo.CurrentWindow = Enums.Window.Splash;
							break;
						case (int)Enums.Scene.Init:
							GameInfo.CurrentWindow = Enums.Window.Start;
							break;
						case (int)Enums.Scene.Preloader:
							GameInfo.CurrentWindow = Enums.Window.Game;
							break;
					}

					BellariaUtils.SetFrameCap();
					BellariaUtils.InitGame();
				}

				LoadStartScreen(true);
				break;
			}
		}
	}

	/// <summary>
	/// With softReset true, only the main menu panel is switched on in the current scene. With
	/// false, the Menu scene is queued in GameInfo.NextScene and "PreloaderScene" is loaded to
	/// reach it.
	/// </summary>
	public void LoadStartScreen(bool softReset = true)
	{
		GameInfo.CurrentWindow = Enums.Window.Start;
		if (softReset)
		{
			MainMenuPanel.SetActive(true);
		}
		else
		{
			GameInfo.NextScene = Enums.Scene.Menu;
			Application.LoadLevel("PreloaderScene");
		}
	}

	/// <summary>
	/// The window is set before CheckIfDailyIsReady runs, because that method acts only while the
	/// window is EpisodeSelector.
	/// </summary>
	public void LoadEpisodeSelector()
	{
		GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
		this.EpisodePanel.SetActive(true);
		CheckIfDailyIsReady();
	}

	/// <summary>
	/// Shows the daily challenge drop-down once the current time is past the "NextDailyChallenge"
	/// value stored in PlayerPrefs. If the key is missing or cannot be parsed, TryParse leaves
	/// nextDate at DateTime.MinValue, so the drop-down is shown.
	/// </summary>
	public void CheckIfDailyIsReady()
	{
		if (GameInfo.CurrentWindow == Enums.Window.EpisodeSelector)
		{
			DateTime nextDate;
			DateTime.TryParse(PlayerPrefs.GetString("NextDailyChallenge"), out nextDate);
			if (DateTime.Now.CompareTo(nextDate) > 0)
			{
				DailyChallengeDropDown.SetActive(true);
			} else {
				DailyChallengeDropDown.SetActive(false);
			}
		}
	}

    /// <summary>
    /// Saves the current vehicle in PreviousVehicle so that HideGarage can put it back, then sets
    /// up the bottom bar for the garage. The Previous button sits at x -5.2 here, while tuning
    /// moves it to 2.5.
    /// </summary>
    public void LoadGarage()
    {
        this.GaragePanel.SetActive(true);

        if (!PreviousButton.activeSelf)
            PreviousButton.SetActive(true);

        if (ExtraButton.activeSelf)
            ExtraButton.SetActive(false);

        GameInfo.PreviousVehicle = GameInfo.CurrentVehicle;

        BottomBar.transform.FindChild("Previous Button").localPosition = new Vector3(-5.2f, -0.9f, 0);

        GameObject nextIconGO = BottomBar.transform.FindChild("Next Button").FindChild("Next Icon Sprite").gameObject;
        GameObject prevIconGO = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Icon Sprite").gameObject;

        var prevText = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Text").GetComponent<TextMesh>();
        var nextText = BottomBar.transform.FindChild("Next Button").FindChild("Next Text").GetComponent<TextMesh>();

        // Swaps the bar icons to ExtraIcons 3 and 8 and the labels to translated Next and
        // Previous.
        if (nextIconGO != null)
        {
            nextIconGO.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[3];
            prevIconGO.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[8];

            nextText.text = Translatable.GetTranslation("Common.Next");
            prevText.text = Translatable.GetTranslation("Common.Previous");
        }

        RefreshUpgradeGraphics();

        // Coming back from a race or a daily challenge, the curtain is toggled and the leftover
        // "Car Deliverer" object is destroyed.
        if (GameInfo.PreviousWindow == Enums.Window.Game || GameInfo.PreviousWindow == Enums.Window.Daily)
        {
            CurtainPanel.instance.Toggle();
            Destroy(GameObject.Find("Car Deliverer"));
        }

        // PreviousWindow gets the window that was open before the garage, and only then does
        // CurrentWindow become Garage.
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Garage;
    }

    /// <summary>
    /// Sets up the tuning screen. If the player came from the garage with a car selected, that car
    /// object is moved into the tuning panel. Otherwise, if the tuning panel holds no
    /// UpgradeGraphics yet, SetCarPrefab fetches the current vehicle's car from the garage. If a
    /// car is already in the panel, it stays. The tabs are always reset to the car tab.
    /// </summary>
    public void LoadTuning()
	{
		GameInfo.CurrentWindow = Enums.Window.Tuning;

		if (!TopBar.activeSelf)
		{
			TopBar.SetActive(true);
		}

		if (DailyChallengeDropDown.activeSelf)
		{
			DailyChallengeDropDown.SetActive(false);
		}

		if (!Background.activeSelf)
		{
			Background.SetActive(true);
		}

		BottomBar.SetActive(true);

		PreviousButton.SetActive(true);
		NextButton.SetActive(true);
		ExtraButton.SetActive(true);

		BottomBar.transform.FindChild("Previous Button").localPosition = new Vector3(2.5f, -0.9f, 0);

		GameObject nextIconGO = BottomBar.transform.FindChild("Next Button").FindChild("Next Icon Sprite").gameObject;
		GameObject prevIconGO = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Icon Sprite").gameObject;
		TextMesh prevText = BottomBar.transform.FindChild("Previous Button").FindChild("Previous Text").GetComponent<TextMesh>();
		TextMesh nextText = BottomBar.transform.FindChild("Next Button").FindChild("Next Text").GetComponent<TextMesh>();

		if (nextIconGO != null)
		{
			nextIconGO.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[8];
			prevIconGO.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[0];
			nextText.text = Translatable.GetTranslation("Common.Okay");
			prevText.text = Translatable.GetTranslation("Common.Previous");
		}

		this.TuningPanel.SetActive(true);

		if (GameInfo.CarPrefab != null && GameInfo.PreviousWindow == Enums.Window.Garage)
		{
			// Remembers the car's garage parent before reparenting it under the tuning panel.
			GameInfo.GarageSlot = GameInfo.CarPrefab.transform.parent.gameObject;
			GameInfo.CarPrefab.transform.parent = this.TuningPanel.transform;
			GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().SetUpgrades(true);

			// Repositions the "Item" anchor first, so the car is placed on its updated position.
			this.TuningPanel.transform.FindChild("Item").GetComponent<RepositionGUI>().Reposition();
			GameInfo.CarPrefab.transform.position = this.TuningPanel.transform.FindChild("Item").position;
				
			this.TuningPanel.GetComponent<TuningPanel>().SetCharacter(GameInfo.CarPrefab.transform.FindChild("Dude Point"));
		}
		else if (this.TuningPanel.GetComponentInChildren<UpgradeGraphics>() == null)
		{
			if (GameInfo.PreviousWindow == Enums.Window.Game || GameInfo.PreviousWindow == Enums.Window.Daily)
			{
				CurtainPanel.instance.Toggle();
				Destroy(GameObject.Find("Car Deliverer"));
			}
			this.SetCarPrefab();

			this.TuningPanel.GetComponent<TuningPanel>().SetCharacter(GameInfo.CarPrefab.transform.FindChild("Dude Point"));
		}
		
		// The tab references are looked up again on each call, and must be set before UpdateTabs
		// uses them.
		carTab = TabContainer.transform.FindChild("Tab 1").gameObject;
		characterTab = TabContainer.transform.FindChild("Tab 2").gameObject;
		freakStuffTab = TabContainer.transform.FindChild("Tab 3").gameObject;
		
		carTabContent = TabContainer.transform.FindChild("Tab 1 Content").gameObject;
		characterTabContent = TabContainer.transform.FindChild("Tab 2 Content").gameObject;
		freakStuffTabContent = TabContainer.transform.FindChild("Tab 3 Content").gameObject;
			
		GameInfo.CurrentTab = Enums.Tab.Car;
		
		UpdateTabs();
	}

	/// <summary>
	/// The garage panel is switched on for the duration, because GetComponentsInChildren skips
	/// inactive objects by default. It is switched off again at the end. Each UpgradeGraphics whose
	/// CarCode equals the current vehicle's ID gets its parts updated and is moved into the tuning
	/// panel. If none match, GameInfo.CarPrefab keeps whatever it held before.
	/// </summary>
	public void SetCarPrefab()
	{
		this.GaragePanel.SetActive(true);

		foreach (UpgradeGraphics upgradeGraphics in this.GaragePanel.GetComponentsInChildren<UpgradeGraphics>())
		{
			if (upgradeGraphics.CarCode == GameInfo.CurrentVehicle.GetID())
			{
				upgradeGraphics.UpdateParts(GameInfo.CurrentVehicle);
				GameInfo.CarPrefab = upgradeGraphics.gameObject;
				GameInfo.GarageSlot = GameInfo.CarPrefab.transform.parent.gameObject;
				GameInfo.CarPrefab.transform.parent = this.TuningPanel.transform;
				GameInfo.CarPrefab.transform.position = this.TuningPanel.transform.FindChild("Item").position;
			}
		}
		
		// With boost enabled, the upgraded look is turned on for the car just taken.
		if (GameInfo.BoostEnabled)
			GameInfo.CarPrefab.GetComponent<UpgradeGraphics>().SetUpgrades(true);
		
		this.GaragePanel.SetActive(false);
	}

	/// <summary>
	/// Fades the fader in by raising alpha by Time.deltaTime each frame until it passes 1. At 60
	/// fps that is about 61 frames, or roughly one second. It then hides the outgoing window, where
	/// only MainMenu, Tuning and EpisodeSelector are handled, and starts FadeIn as a separate
	/// coroutine rather than yielding on it.
	/// </summary>
	public IEnumerator FadeOut(Enums.Window WindowFadeOut, Enums.Window WindowFadeIn)
	{
		float alpha = 0.0f;
		Fader.SetActive(true);
		
		while (alpha <= 1.0f)
		{
			Fader.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			alpha += Time.deltaTime;
			
			yield return new WaitForEndOfFrame();
		}
		
		switch (WindowFadeOut)
		{
			case Enums.Window.MainMenu:
			{
				HideMainMenu();
				break;
			}
			case Enums.Window.Tuning:
			{
				HideTuning();
				break;
			}
			case Enums.Window.EpisodeSelector:
			{
				HideEpisodeSelector();
				break;
			}
		}
		
		StartCoroutine(FadeIn(WindowFadeIn));
	}
	
	/// <summary>
	/// Loads the incoming window while the fader is fully opaque, then lowers alpha by
	/// Time.deltaTime until it drops below 0. Windows other than the three listed load nothing, but
	/// the fade still runs. Only at the end is the fader switched off and the back button
	/// re-enabled.
	/// </summary>
	public IEnumerator FadeIn(Enums.Window window)
	{
		switch (window)
		{
			case Enums.Window.MainMenu:
			{
				LoadMainMenu();
				break;
			}
			case Enums.Window.Tuning:
			{
				LoadTuning();
				break;
			}
			case Enums.Window.EpisodeSelector:
			{
				LoadEpisodeSelector();
				break;
			}
		}
		
		float alpha = 1;
		Fader.SetActive(true);
		
		while (alpha >= 0.0f)
		{
			Fader.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			alpha -= Time.deltaTime;
			
			yield return new WaitForEndOfFrame();
		}
		
		Fader.SetActive(false);
		MenuEvents.instance.BackButtonDisabled = false;
    }
    #endregion

	#region HIDE WINDOWS

	public void HideEpisodeSelector()
    {
        this.EpisodePanel.SetActive(false);
    }
    
	/// <summary>
	/// Records Tuning as the previous window, so that the next Load method can see where it came
	/// from.
	/// </summary>
	public void HideTuning()
    {
        this.TuningPanel.SetActive(false);

		GameInfo.PreviousWindow = Enums.Window.Tuning;
    }

    /// <summary>
    /// Puts back the vehicle saved in LoadGarage, which undoes any selection left in the garage,
    /// and records Garage as the previous window.
    /// </summary>
    public void HideGarage()
    {
        this.GaragePanel.SetActive(false);
        GameInfo.CurrentVehicle = GameInfo.PreviousVehicle;

        GameInfo.PreviousWindow = Enums.Window.Garage;
    }

    /// <summary>
    /// Restores GameInfo.previousCharacter as the current character in the same way, and records
    /// Characters as the previous window.
    /// </summary>
    public void HideCharacters()
    {
        CharacterPanel.SetActive(false);

        GameInfo.CurrentCharacter = GameInfo.previousCharacter;

        GameInfo.PreviousWindow = Enums.Window.Characters;
	}

    /// <summary>
    /// Hides Next and shows Previous with its translated label, so the bottom bar only offers a way
    /// back.
    /// </summary>
    public void ShowCharacters()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Characters;

        CharacterPanel.SetActive(true);

        if (NextButton.activeSelf)
            NextButton.SetActive(false);

        if (!PreviousButton.activeSelf)
            PreviousButton.SetActive(true);

        BottomBar.transform.FindChild("Previous Button/Previous Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("Common.Previous");
    }
	
	public void HideSigninPanel()
	{
		this.SigninPanel.SetActive(false);
		
        GameInfo.PreviousWindow = Enums.Window.Signin;
    }

	public void ShowSigninPanel()
	{
		GameInfo.PreviousWindow = GameInfo.CurrentWindow;
		GameInfo.CurrentWindow = Enums.Window.Signin;

		this.SigninPanel.SetActive(true);

		BottomBar.transform.FindChild("Previous Button/Previous Text").GetComponent<TextMesh>().text = Translatable.GetTranslation("Common.Previous");
	}
    
	/// <summary>
	/// Closes the shop if it is open. For SFX or music that is enabled, the "Disabled" overlay
	/// sprite is turned off. When a setting is off, its overlay is left as it is.
	/// </summary>
	public void ShowOptions()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
		GameInfo.CurrentWindow = Enums.Window.Options;

		if (ShopPanel.activeSelf)
		{
			ShopPanel.SetActive(false);
		}

		OptionsPanel.SetActive(true);

		if (GameInfo.SFXEnabled)
		{
			OptionsPanel.transform.FindChild("Options Container/SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
		}

		if (GameInfo.MusicEnabled)
		{
			OptionsPanel.transform.FindChild("Options Container/Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void HideOptions()
    {
		GameInfo.CurrentWindow = GameInfo.PreviousWindow;

		OptionsPanel.SetActive(false);
    }

	/// <summary>
	/// The gem price is multiplied by 10 before it reaches the dialog, so a gemPrice of 3 is passed
	/// on as 30. The dialog is filled in only if a GemDialog child is found.
	/// </summary>
	public void ShowOutOfCoinsDialog(int missingCoins, int gemPrice, int price)
    {
		gemPrice *= 10;

        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.UseGems;
        OutOfCoinsDialog.SetActive(true);

		GemDialog gemDialog = OutOfCoinsDialog.GetComponentInChildren<GemDialog>();

		if (gemDialog != null)
		{
			gemDialog.Setup(missingCoins, gemPrice, price);
		}
    }
    
	public void HideOutOfCoinsDialog()
    {
		GameInfo.CurrentWindow = GameInfo.PreviousWindow;
		OutOfCoinsDialog.SetActive(false);
    }

	/// <summary>
	/// Does not save PreviousWindow. After ShowOutOfCoinsDialog saved window X and switched to
	/// UseGems, HideBuyGemConfirmation therefore restores X rather than UseGems.
	/// </summary>
	public void ShowBuyGemConfirmation()
	{
		GameInfo.CurrentWindow = Enums.Window.BuyGems;
		BuyGemsDialog.SetActive(true);
	}

	public void HideBuyGemConfirmation()
	{
		GameInfo.CurrentWindow = GameInfo.PreviousWindow;
		BuyGemsDialog.SetActive(false);
	}

	public void ShowExitConfirmationDialog()
	{
		GameInfo.PreviousWindow = GameInfo.CurrentWindow;
		GameInfo.CurrentWindow = Enums.Window.QuitConfirmation;
		ExitConfirmationDialog.SetActive(true);
	}

	public void HideExitConfirmationDialog()
	{
		GameInfo.CurrentWindow = GameInfo.PreviousWindow;
		ExitConfirmationDialog.SetActive(false);
	}

    /// <summary>
    /// The caller passes the window to return to, instead of the current one being saved. Any open
    /// preview panels are closed without restoring their windows. If the character panel is open,
    /// HideCharacters and LoadMainMenu run first, and the window values they write are then
    /// overwritten below.
    /// </summary>
    public void ShowShop(Enums.Window previousWindow)
    {
        if (OptionsPanel.activeSelf)
        {
            OptionsPanel.SetActive(false);
        }

        if (LevelPanel.activeSelf)
        {
            LevelPanel.SetActive(false);
        }

        if (BossPanel.activeSelf)
        {
            BossPanel.SetActive(false);
        }

        if (EndlessPanel.activeSelf)
        {
            EndlessPanel.SetActive(false);
        }

		if (CharacterPanel.activeSelf)
        {
            HideCharacters();
			LoadMainMenu();
		}

        GameInfo.PreviousWindow = previousWindow;
        GameInfo.CurrentWindow = Enums.Window.Shop;
		
		// Calls Set(true) on every FrontMostHack under "Shop Button" while the shop is open.
		// HideShop calls Set(false) on them again.
		foreach (var hack in GameObject.Find("Shop Button").GetComponentsInChildren<FrontMostHack>())
		{
			hack.Set(true);
		}

        ShopPanel.SetActive(true);
    }

    public void ShowLevelPreview()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.LevelPreview;
        LevelPanel.SetActive(true);
    }

    public void ShowEndlessPreview()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.EndlessPreview;
        EndlessPanel.SetActive(true);
    }
    
	public void ShowBossPreview()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.BossPreview;
        BossPanel.SetActive(true);
    }

    public void HideBossPreview()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        BossPanel.SetActive(false);
    }

    public void HideLevelPreview()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
		LevelPanel.SetActive(false);
    }

    public void HideEndlessPreview()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        EndlessPanel.SetActive(false);
    }

	public void HideShop()
	{
		foreach (var hack in GameObject.Find("Shop Button").GetComponentsInChildren<FrontMostHack>())
		{
			hack.Set(false);
		}

		GameInfo.CurrentWindow = GameInfo.PreviousWindow;
		ShopPanel.SetActive(false);
	}

	/// <summary>
	/// Fuel is only drawn when it is not unlimited. The bar's x scale is Lerp(0, 0.68, Fuel /
	/// MaxFuel), so fuel 3 of 5 gives 0.6 and a scale of 0.408. Mathf.Lerp clamps its t to the
	/// range 0 to 1. The fuel icon's FuelNotification is enabled only when fuel is below 1.
	/// </summary>
	public void UpdateStats()
	{
		if (!PlayerProgression.UnlimitedFuel)
		{
			FuelContainer.transform.FindChild("Fuel Text").GetComponent<TextMesh>().text = BellariaUtils.GetFuelText();

            if (PlayerProgression.Fuel < 1)
			{
				FuelContainer.transform.FindChild("Fuel Icon").GetComponent<FuelNotification>().enabled = true;
			}
            else
			{
                FuelContainer.transform.FindChild("Fuel Icon").GetComponent<FuelNotification>().enabled = false;
            }

            var progressBar = FuelContainer.transform.FindChild("Fuel Progress Bar");
			progressBar.localScale = new Vector3(Mathf.Lerp(0f, 0.68f, (float)PlayerProgression.Fuel / (float) PlayerProgression.MaxFuel), progressBar.localScale.y, progressBar.localScale.z);
		}

		CreditsText.text = PlayerProgression.Credits.ToString();
        PremiumCreditsText.text = PlayerProgression.PremiumCredits.ToString();

        // The experience bar uses ExpForUpgrade[CurrentLevel - 1], so level 1 reads index 0. For
        // example, 50 of 200 gives 0.25 and a scale of 0.09 out of the 0.36 maximum.
        var barStats = StatsContainer.transform.FindChild("Progress Bar");
        FreakData.Character character = GameInfo.CurrentCharacter;
        barStats.localScale = new Vector3(Mathf.Lerp(0, 0.36f, (float)character.CurrentExp / (float)character.ExpForUpgrade[character.CurrentLevel - 1]), barStats.localScale.y, barStats.localScale.z);

        StatsContainer.transform.FindChild("Level Text").GetComponent<TextMesh>().text = character.CurrentLevel.ToString();
		
		// Refreshes every active ShopItem, so prices and states follow the new credit totals.
		foreach (ShopItem item in FindObjectsOfType<ShopItem>())
		{
			item.Refresh();
		}
    }

    /// <summary>
    /// Stores the tab first, because UpdateTabs reads it from GameInfo.CurrentTab.
    /// </summary>
    public void ChangeTab(Enums.Tab tab)
    {
		GameInfo.CurrentTab = tab;
        UpdateTabs();
    }

    public void ShowStatsWindow()
	{
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Stats;

        StatsPanel.SetActive(true);
    }

    public void ShowFuelWindow()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Fuel;

        FuelPanel.SetActive(true);
    }

    public void HideFuelWindow()
	{
		GameInfo.CurrentWindow = GameInfo.PreviousWindow;
		FuelPanel.SetActive(false);
    }

    public void HideStatsWindow()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;

        StatsPanel.SetActive(false);

		// Once the stats window closes, the shop tutorial is spawned if it is not completed. The
		// Instance null check stops a second one from being created while one is live.
		if (!PlayerProgression.ShopTutorialCompleted && BaseTutorialManager<TutorialShopManager>.Instance == null)
		{
            Instantiate(Resources.Load("Tutorial/ShopTutorial"));
            BaseTutorialManager<TutorialShopManager>.Instance.ShowTutorial();
		}
    }

    public void UpdateProgression()
	{
    }

	public void ShowAchievementsTab()
	{
        FindObjectOfType<StatsDialog>().SwitchTab(Enums.StatsTab.Achievements);
    }

	public void ShowStatsTab()
	{
        FindObjectOfType<StatsDialog>().SwitchTab(Enums.StatsTab.Stats);
    }

    /// <summary>
    /// The translation key is set before the mask is switched on, so it shows the requested
    /// message.
    /// </summary>
    public void SetLoadingMask(bool value, string messageKey = "Facebook.Processing")
	{
		LoadingMask.transform.FindChild("Text").GetComponent<Translatable>().Key = messageKey;
		LoadingMask.SetActive(value);
    }

	/// <summary>
	/// Same as the overload above, but also passes a timeout to the MenuLoadingMask after
	/// activating it.
	/// </summary>
	public void SetLoadingMask(bool value, float timeout, string messageKey = "Facebook.Processing")
	{
		LoadingMask.transform.FindChild("Text").GetComponent<Translatable>().Key = messageKey;
		LoadingMask.SetActive(value);
		LoadingMask.GetComponent<MenuLoadingMask>().Timeout = timeout;
	}
	#endregion

	#region TAB HELPER METHODS
	/// <summary>
	/// The selected tab sits at z -1.0 and the others at 0.1. The selected tab gets sprite 5, the
	/// others get 4, and only the selected tab's content is active. The "RedPoint" on the third tab
	/// is hidden only when that tab is selected. In the default branch it is left as it was.
	/// </summary>
	private void UpdateTabs()
	{
		float selectedTabZ = -1.0f;
		float otherTabZ = 0.1f;

		switch (GameInfo.CurrentTab)
		{
			case Enums.Tab.Car:
				carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, selectedTabZ);
				characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, otherTabZ);
				freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, otherTabZ);
				
				carTabContent.SetActive(true);
				characterTabContent.SetActive(false);
				freakStuffTabContent.SetActive(false);
				
				carTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[5];
				characterTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
	            freakStuffTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
				freakStuffTab.transform.FindChild("RedPoint").gameObject.SetActive(true);
                break;
			case Enums.Tab.Character:
	            carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, otherTabZ);
	            characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, selectedTabZ);
	            freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, otherTabZ);
	
	            carTabContent.SetActive(false);
	            characterTabContent.SetActive(true);
	            freakStuffTabContent.SetActive(false);

	            carTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
	            characterTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[5];
	            freakStuffTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
				freakStuffTab.transform.FindChild("RedPoint").gameObject.SetActive(true);
				break;
	        case Enums.Tab.FreakStuff:
	            carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, otherTabZ);
	            characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, otherTabZ);
	            freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, selectedTabZ);
	
	            carTabContent.SetActive(false);
	            characterTabContent.SetActive(false);
	            freakStuffTabContent.SetActive(true);

	            carTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
	            characterTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
	            freakStuffTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[5];
                freakStuffTab.transform.FindChild("RedPoint").gameObject.SetActive(false);
                break;
            default:
				carTab.transform.localPosition = new Vector3(carTab.transform.localPosition.x, carTab.transform.localPosition.y, selectedTabZ);
				characterTab.transform.localPosition = new Vector3(characterTab.transform.localPosition.x, characterTab.transform.localPosition.y, otherTabZ);
				freakStuffTab.transform.localPosition = new Vector3(freakStuffTab.transform.localPosition.x, freakStuffTab.transform.localPosition.y, otherTabZ);
				
				carTabContent.SetActive(true);
				characterTabContent.SetActive(false);
				freakStuffTabContent.SetActive(false);
				
				carTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[5];
				characterTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];
				freakStuffTab.GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[4];

                break;
		}
	}
	#endregion

	#region NOTIFICATION METHODS
	void ShowNotification()
	{
    }
    #endregion

	#region FOCUS EVENT
	void OnApplicationFocus(bool focusStatus)
	{
	}
	#endregion

	#region Share Window
	/// <summary>
	/// Switches the dialog off and destroys it, so each share dialog passed in is used once.
	/// </summary>
	public void HideShareWindow(GameObject dialog)
	{
		dialog.SetActive(false);
		UnityEngine.Object.Destroy(dialog);
	}

    public void HideEventWindow()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        EventPanel.SetActive(false);
    }

    public void ShowEventWindow()
    {
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Events;
        EventPanel.SetActive(true);
    }
    #endregion

    #region Main Menu
    public void HideMainMenu()
    {
        // Records MainMenu as the previous window for the Load method that follows, as in FadeOut.
        GameInfo.PreviousWindow = Enums.Window.MainMenu;
        MainMenuPanel.SetActive(false);
    }

    /// <summary>
    /// Shows at most one tutorial per call, in the order character, achievement, then shop, and
    /// only if no instance of it exists yet. It then sets up the bottom bar for the main menu: Next
    /// says "continue to map", and Previous and Extra are hidden.
    /// </summary>
    public void LoadMainMenu()
    {
        if (!PlayerProgression.CharacterTutorialCompleted)
        {
            if (BaseTutorialManager<TutorialCharacterManager>.Instance == null)
            {
                Instantiate(Resources.Load("Tutorial/CharacterTutorial"));
                BaseTutorialManager<TutorialCharacterManager>.Instance.ShowTutorial();
            }
        } else if (!PlayerProgression.AchievementTutorialCompleted)
        {
            if (BaseTutorialManager<TutorialAchievementManager>.Instance == null)
            {
                Instantiate(Resources.Load("Tutorial/AchievementTutorial"));
                BaseTutorialManager<TutorialAchievementManager>.Instance.ShowTutorial();
            }
        } else if (!PlayerProgression.ShopTutorialCompleted)
        {
            if (BaseTutorialManager<TutorialShopManager>.Instance == null)
            {
                Instantiate(Resources.Load("Tutorial/ShopTutorial"));
                BaseTutorialManager<TutorialShopManager>.Instance.ShowTutorial();
            }
        }

        MainMenuPanel.SetActive(true);
        if (!BottomBar.activeSelf)
            BottomBar.SetActive(true);

        if (PreviousButton.activeSelf)
            PreviousButton.SetActive(false);

        if (!NextButton.activeSelf)
            NextButton.SetActive(true);

        if (ExtraButton.activeSelf)
            ExtraButton.SetActive(false);

        if (!Background.activeSelf)
            Background.SetActive(true);

		BottomBar.transform.FindChild("Previous Button/Previous Text").GetComponent<Translatable>().SetText("Common.Previous");
		BottomBar.transform.FindChild("Next Button/Next Text").GetComponent<Translatable>().SetText("UI.ContinueToMap");
        BottomBar.transform.FindChild("Next Button/Next Icon Sprite").GetComponent<SpriteRenderer>().sprite = this.ExtraIcons[1];

        // Reads the normalized time of layer 0 on the background's "Jean Todt/Base" animator. It
        // then plays the events button's animator at the hard-coded state hash from that same
        // point, so the two animations stay in phase.
        var lastAnimState = Background.transform.FindChild("Jean Todt/Base").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        MainMenuPanel.transform.FindChild("Events_BUTTON/Events_button").GetComponent<Animator>().Play(-544414380, 0, lastAnimState.normalizedTime);

        // Coming back from a race or the spin wheel, the curtain is toggled and the "Car
        // Deliverer" object is destroyed.
        if (GameInfo.PreviousWindow == Enums.Window.Game || GameInfo.PreviousWindow == Enums.Window.SpinWheel)
        {
            CurtainPanel.instance.Toggle();
            Destroy(GameObject.Find("Car Deliverer"));
        }

        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.MainMenu;

        CarItem car;
        // Activates only the "Car Holder" child whose vehicle ID matches the current vehicle, and
        // moves it onto "Car_position". All the other cars are switched off.
        for (int i = 0; i < MainMenuPanel.transform.FindChild("Car Holder").childCount; i++)
        {
            car = MainMenuPanel.transform.FindChild("Car Holder").GetChild(i).GetComponent<CarItem>();
            if (GameInfo.CurrentVehicle.GetID() == car.Vehicle.GetID())
            {
                car.gameObject.SetActive(true);
                car.transform.position = MainMenuPanel.transform.FindChild("Car_position").position;
            }
            else
            {
                car.gameObject.SetActive(false);
            }
        }

        // Characters are matched by child index, so the order of the "Character Holder" children
        // must follow the character ID values. An ID of 2 shows the third child.
        for (int i = 0; i < MainMenuPanel.transform.FindChild("Character Holder").childCount; i++)
        {
            GameObject character = MainMenuPanel.transform.FindChild("Character Holder").GetChild(i).gameObject;
            if (i == (int)GameInfo.CurrentCharacter.ID)
            {
                character.transform.position = MainMenuPanel.transform.FindChild("character_position").position;
                character.SetActive(true);
            }
            else
            {
                character.SetActive(false);
            }
        }

        RefreshUpgradeGraphics();
		RefreshShareButton();

        // One-shot flags, checked in priority order. The naive pack counts a character and also
        // clears the pending notice and sign-in. Otherwise a pending notice is shown. Failing
        // that, the sign-in panel is shown if SigninPanel allows it and it is still pending.
        if (GameInfo.NaivePack)
        {
            StatsCounter_Menu.instance.AddCharacterCount();
            GameInfo.NaivePack = false;
            GameInfo.ShowNotice = false;
            GameInfo.ShowSignin = false;
        }
        else if (GameInfo.ShowNotice)
        {
            GameInfo.ShowNotice = false;
            showNoticeDialog();
        }
        else if (this.SigninPanel.GetComponent<SigninPanel>().CanSignin() && GameInfo.ShowSignin)
        {
            GameInfo.ShowSignin = false;
            ShowSigninPanel();
        }
    }
    #endregion

	/// <summary>
	/// Each active UpgradeGraphics looks up its vehicle by casting CarCode to an int index into
	/// PlayerProgression.Vehicles. The car codes must therefore line up with that list's order.
	/// </summary>
	private void RefreshUpgradeGraphics()
	{
	    foreach (UpgradeGraphics upgradeGraphics in FindObjectsOfType<UpgradeGraphics>())
	    {
	        upgradeGraphics.UpdateParts(PlayerProgression.Vehicles[(int) upgradeGraphics.CarCode]);
	    }
	}

    #region Notification Box
    public void ShowNewAchievement()
    {
        this.notificationBox.ShowNotification(Translatable.GetTranslation("UI.Achievement"), Translatable.GetTranslation("UI.AchievementUnlocked"));
    }
    #endregion

    #region BuyCheck methods
    public void ShowPurchaseFailedDialog()
    {
        this.PurchaseFailedDialog.SetActive(true);
    }

    public void HidePurchaseFailedDialog()
    {
        this.PurchaseFailedDialog.SetActive(false);
    }
    #endregion

	public void ShowNoADDialog()
	{
		this.NoADDialog.SetActive(true);
	}

	public void HideNoADDialog()
	{
		this.NoADDialog.SetActive(false);
	}

    public void ShowMenuShareDialog()
    {
        this.MenuShareDialog.SetActive(true);
    }

    public void HideMenuShareDialog()
    {
        this.MenuShareDialog.SetActive(false);
    }

    /// <summary>
    /// The dialog is filled with the rewards before it becomes visible.
    /// </summary>
    public void ShowRewardDialog(List<SignReward> rewards)
    {
        this.RewardDialog.GetComponent<RewardDialog>().Setup(rewards);
        this.RewardDialog.SetActive(true);
    }

    public void HideRewardDialog()
    {
        this.RewardDialog.SetActive(false);
    }

    #region Curtain
    /// <summary>
    /// Does not save PreviousWindow, and hideCurtainOptions always goes back to Start. The overlay
    /// handling is the same as in ShowOptions, but on the curtain's option panel.
    /// </summary>
    public void showCurtainOptions()
    {
		GameInfo.CurrentWindow = Enums.Window.CurtainOption;
		var option = CurtainPanel.instance.OptionPanel;
		option.SetActive(true);

		if (GameInfo.SFXEnabled)
		{
			option.transform.FindChild("Options Container/SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
		}

		if (GameInfo.MusicEnabled)
		{
			option.transform.FindChild("Options Container/Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void hideCurtainOptions()
	{
		GameInfo.CurrentWindow = Enums.Window.Start;
		CurtainPanel.instance.OptionPanel.SetActive(false);
    }
    #endregion

    #region Notice
    public void showNoticeDialog()
	{
		this.NoticeDialog.SetActive(true);

		GameInfo.PreviousWindow = GameInfo.CurrentWindow;
		GameInfo.CurrentWindow = Enums.Window.Notice;
	}

	/// <summary>
	/// Restores the saved window, then records Notice as the previous window, so that the next
	/// screen can tell the notice was just closed.
	/// </summary>
	public void hideNoticeDialog()
	{
		GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        GameInfo.PreviousWindow = Enums.Window.Notice;
        this.NoticeDialog.SetActive(false);
    }

	/// <summary>
	/// The claim-count badge shows only for amounts above 0. Zero or negative amounts hide it.
	/// </summary>
	public void showCanClaimEventAmount(int amount)
	{
		if (amount > 0)
		{
			this.CanClaimEventAmount.text = amount.ToString();
            this.CanClaimEventAmount.gameObject.SetActive(true);
        } else {
            this.CanClaimEventAmount.gameObject.SetActive(false);
        }
	}
    #endregion

    /// <summary>
    /// The menu share button stays visible until PlayerProgression.ShareFinished is true.
    /// </summary>
    public void RefreshShareButton()
    {
		menuShareButton.SetActive(!PlayerProgression.ShareFinished);
    }
}
