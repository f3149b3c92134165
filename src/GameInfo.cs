/*
 * Holds the game's global state in static members: world size, scene and window navigation,
 * session flags, the current episode, checkpoint, vehicle and character, power-up toggles, audio
 * options and level thresholds. Init sets episode and checkpoint to 1. It then picks the last
 * active vehicle and character from PlayerProgression, installs a NoPayIapHandler, initialises
 * achievements and reads the audio settings. Last, it computes the world width and notifies
 * repositionListener. The power-up properties store nothing here; each get or set goes through
 * BellariaUtils.GetFreakItem for the matching FreakData type, so they share state with that item.
 * Init needs PlayerProgression loaded and a main camera present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameInfo
{
	/// <summary>
	/// Default world width in world units for a 16:9 screen with the height of 10 (10 * 1.778 =
	/// 17.78); CalculateWorldWidth may narrow it.
	/// </summary>
	public static float width = 17.78f; 
	/// <summary>
	/// Fixed at 10 world units; only the width is derived from the screen shape.
	/// </summary>
	public static float height = 10f;

	//Game elements events
	public delegate void RepositionEvent ();
	/// <summary>
	/// Invoked by CalculateWorldWidth after the width is worked out, so listeners can re-place
	/// objects for the new width.
	/// </summary>
	public static RepositionEvent repositionListener;

	public static GameObject CarPrefab;
	public static GameObject GarageSlot;

	public static bool Debugging = false;
	public static Enums.Scene NextScene;
	public static Enums.Window NextWindow;
	public static Enums.Window CurrentWindow;
	public static Enums.Window PreviousWindow;
	public static Enums.Tab CurrentTab;
	public static bool FullTank;
	public static bool IsRetry = false;
	public static bool ShowSignin = true;
	public static bool ShowNotice = false;
	public static bool NeedShowCommitDialog = false;
	
	
	
	public static bool NaivePack = false;
	public static List<SignReward> NaivePackRewards = new List<SignReward>()
	{
		new SignReward(Enums.Reward.Credits, 5000),
		new SignReward(Enums.Reward.PremiumCredits, 100),
		new SignReward(Enums.Reward.Booster, 3),
	};
	
	
	public static Enums.GameMode CurrentGameMode;
	public static Enums.AndroidFamily AndroidFamily;
	
	
	public static Enums.CutScene CutScene;
	public static bool IsPaused;
	public static bool IsDead;


	/// <summary>
	/// The vehicle and character lookups index PlayerProgression collections by the last active
	/// ids, so progression data must be loaded before this runs.
	/// </summary>
	public static void Init()
	{
		GameInfo.CurrentEpisode = 1;
		GameInfo.CurrentCheckpoint = 1;
		GameInfo.CurrentVehicle = PlayerProgression.Vehicles[PlayerProgression.LastActiveVehicle];
		GameInfo.CurrentCharacter = PlayerProgression.Characters[PlayerProgression.LastActiveCharacter];
		GameInfo.CurrentIapHandler = new NoPayIapHandler();//not buyer iap handler
		AchievementManager.Init(PlayerProgression.Stats);
		// Assigns the backing fields directly rather than the SFXEnabled and MusicEnabled setters,
		// so startup does not write the options back through SetOption.
		_sfxEnabled = BellariaUtils.GetSFXEnabled();
		_musicEnabled = BellariaUtils.GetMusicEnabled();

		// Runs last, so the listeners it fires see the state set above.
		GameInfo.CalculateWorldWidth();
	}

	/// <summary>
	/// Only narrows the width, keeping the height at 10. A 4:3 screen gives ratio 1.333, so width
	/// becomes 13.33. A 2:1 screen gives 2.0, which is not below 1.778, so width stays 17.78. No
	/// branch here widens it again.
	/// </summary>
	private static void CalculateWorldWidth()
	{
		Rect rect = Camera.main.pixelRect;

		var ratio = rect.width / rect.height;
		if (ratio < 1.778f)
		{
			width = ratio * height;
		}

		// The null check is needed because invoking a delegate with no subscribers throws.
		if (GameInfo.repositionListener != null)
			GameInfo.repositionListener();
	}

	public static float GetWorldWidth ()
	{
		return width;	
	}

	public static float GetWorldHeight ()
	{
		return height;	
	}

	//Game Freakables

	//Time
	public static float ExtraTime
	{
		// Gives 5 when the ExtraTime item is enabled and 0 otherwise, so callers can add it
		// unconditionally.
		get
		{
			if(ExtraTimeEnabled)
			{
				return 5f;
			}
			return 0f;
		}
	}
	
	public static string ExtraTimeText
	{
		get
		{
			// Returns an empty string when the item is disabled, so a label bound to it shows
			// nothing.
			if(ExtraTimeEnabled)
			{
				return Translatable.GetTranslation("UI.ExtraTime", false);
			}
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Maps each enum value to its FreakData type. Any value without a case returns null, so
	/// callers must handle null.
	/// </summary>
	public static FreakData.FreakItem GetFreakItem(Enums.FreakItem itemID)
	{
		switch(itemID)
		{
			case Enums.FreakItem.Boost:
				return BellariaUtils.GetFreakItem<FreakData.Boost>();
			case Enums.FreakItem.Helmet:
				return BellariaUtils.GetFreakItem<FreakData.Helmet>();
			case Enums.FreakItem.Magnet:
				return BellariaUtils.GetFreakItem<FreakData.Magnet>();
			case Enums.FreakItem.Spring:
				return BellariaUtils.GetFreakItem<FreakData.Spring>();
			case Enums.FreakItem.ballon:
				return BellariaUtils.GetFreakItem<FreakData.Ballon>();
			case Enums.FreakItem.ExtraTime:
				return BellariaUtils.GetFreakItem<FreakData.ExtraTime>();
		}
		return null;
	}
	
	public static bool ExtraTimeEnabled 
	{
		get 
		{
			// Reads the shared ExtraTime item on every access; nothing is cached here.
			return BellariaUtils.GetFreakItem<FreakData.ExtraTime>().Enabled;

		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.ExtraTime>().Enabled = value;
		}
	}
	
	
	//FreakBox Power Ups
	
	public static bool MagnetEnabled
	{
		get 
		{
			return BellariaUtils.GetFreakItem<FreakData.Magnet>().Enabled;
		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Magnet>().Enabled = value;
		}
	}
	
	public static bool BallonEnabled
	{
		get 
		{
			return BellariaUtils.GetFreakItem<FreakData.Ballon>().Enabled;
		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Ballon>().Enabled = value;
		}
	}
	
	public static bool BoostEnabled
	{
		get 
		{
			return BellariaUtils.GetFreakItem<FreakData.Boost>().Enabled;
		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Boost>().Enabled = value;
		}
	}
	
	
	
	
	// New PowerUps
	public static bool HelmetEnabled
	{
		get 
		{
			return BellariaUtils.GetFreakItem<FreakData.Helmet>().Enabled;
		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Helmet>().Enabled = value;
		}
	}
	
	/// <summary>
	/// Always reads false, and assigned values are discarded; no FreakData item backs it.
	/// </summary>
	public static bool PowerGripEnabled
	{
		get 
		{
			return false;
		}
		set
		{
			
		}
	}
	
	//Game things
	public static bool SplashShown { get; set; }
	public static bool Tutorial { get; set; }

	public static bool StartShown { get; set; }
	
	public static bool BossBattle { get; set; }

	public static int CurrentEpisode { get; set; }
	public static int CurrentCheckpoint { get; set; }
	public static int CurrentFuelCost { get; set; }

	public static IapHandler CurrentIapHandler { get; set; }

	public static int BoostCount
	{
		get 
		{
			// Shares the Boost item with BoostEnabled, so the count and the toggle live together.
			return BellariaUtils.GetFreakItem<FreakData.Boost>().Count;
		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Boost>().Count = value;
		}
	}

	public static bool SpringEnabled 
	{
		get 
		{
			return BellariaUtils.GetFreakItem<FreakData.Spring>().Enabled;
		} 
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Spring>().Enabled = value;
		} 
	}

	public static int SpringCount 
	{
		get 
		{
			return BellariaUtils.GetFreakItem<FreakData.Spring>().Count;
		}
		set
		{
			BellariaUtils.GetFreakItem<FreakData.Spring>().Count = value;
		}
	}

	public static bool EndlessLevel { get; set; }

	public static FreakData.Episode CurrentEpisodeData { get; set; }

	public static CheckpointData CurrentCheckpointData { get; set; }

	public static CheckpointData ActiveCheckpoint { get; set; }

	private static bool _ghostEnabled;


	public static float PreviousMapPosition { get; set; }
	
	//Reinforced Drivers
	//Usability
	
	public static FreakData.Character CurrentCharacter {get; set;}
	public static FreakData.Character previousCharacter {get; set;}
	
	//Fast Engines
	//Speed
	
	public static FreakData.Vehicle CurrentVehicle {get; set;}
	public static FreakData.Vehicle PreviousVehicle {get; set;}
	
	
	public static DateTime TimeForFullTank { get; set; }
	
	public static bool AutomaticShare { get; set; }

	/// <summary>
	/// These defaults hold only until Init replaces them with the stored settings.
	/// </summary>
	private static bool _musicEnabled = true;
	private static bool _sfxEnabled = true;



	public static bool SFXEnabled
	{
		get
		{
			return _sfxEnabled;
		}
		set
		{
			// Updates the cache first, then persists the option as the string TRUE or FALSE.
			_sfxEnabled = value;

			if (value)
				BellariaUtils.SetOption("SFX_ENABLED", "TRUE");
			else
				BellariaUtils.SetOption("SFX_ENABLED", "FALSE");
		}
	}
	
	public static bool MusicEnabled
	{
		get
		{
			return _musicEnabled;
		}
		set
		{
			// Follows the same pattern as SFXEnabled, stored under MUSIC_ENABLED.
			_musicEnabled = value;
			
			if (value)
				BellariaUtils.SetOption("MUSIC_ENABLED", "TRUE");
			else
				BellariaUtils.SetOption("MUSIC_ENABLED", "FALSE");
		}
	}
	
	
	public static int ExpNeededForNextLevel
	{
		get
		{
			// Level times 5000. At level 3 this gives 15000, and ExpNeededForPreviousLevel gives
			// 10000, so each level spans 5000.
			return PlayerProgression.Level * 5 * 1000;
		}
	}
	
	public static int ExpNeededForPreviousLevel
	{
		get
		{
			return (PlayerProgression.Level - 1) * 5 * 1000;
		}
	}

	public static bool NotificationVisible { get; set; }

	public static Enums.Episode CurrentBoss { get; set; }

	public static DateTime BossAvailableDate { get; set; }

	public static GiftPack getGiftPack(int id)
	{
		GiftPack giftPack = null;
		// Returns null both when the dictionary is missing and when the id is absent, because
		// TryGetValue leaves the out value null on a miss.
		if (PlayerProgression.GiftPacks != null)
		    PlayerProgression.GiftPacks.TryGetValue(id, out giftPack);
		
		return giftPack;
	}
}
