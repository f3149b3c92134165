/*
 * Acts as the game scene's central controller, called by UI buttons, triggers and timers. It maps
 * the Escape key to the current window, pauses and resumes, exits or restarts levels, records
 * level and boss results, and fires boosts and springs. Its state lives mostly in the static
 * GameInfo, GameManager and PlayerProgression classes. Scene changes follow a fixed order: restore
 * Time.timeScale, toggle the CurtainPanel, then call LoadMenu or Restart through Invoke after 0.75
 * seconds. A ScoreSuccesfull-style trigger updates the UI, and the final methods start ad requests
 * through VkSDK.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameEvents : MonoBehaviour {

	public delegate void WhenFlip();
	public delegate void WhenGetToken();

	public static Vector3 MouseWP;
	public static Vector3 OldMouseWP;
	
	private Collider2D onPressCollider;
	private Collider2D onReleaseCollider;
	private GameObject _pressedButton;
	
	/// <summary>
	/// Invoked by GetToken after TokenCount is increased; it is null-checked because no handler may
	/// be attached.
	/// </summary>
	public static WhenGetToken whenGetToken;
	public static int FlipCount;
	public static WhenFlip whenFlip;
	
	public FreakData.Vehicle VehicleToBuy;
	
	public bool PandaCarTakeHit;
	/// <summary>
	/// When true, each successful UseBoost also turns on F1Invincible.
	/// </summary>
	public bool F1MaxUpgrade;
	
	/// <summary>
	/// Backing field for F1Invincible; DisableInvincible clears it.
	/// </summary>
	private bool Invincible;
	/// <summary>
	/// Added to Car.FartingTime to give the length of the invincibility window.
	/// </summary>
	public float ExtreInvincibleTime;
	
	private static GameEvents _instance = null;
	/// <summary>
	/// Found on first access with FindObjectOfType and cached; it is null if the scene has no
	/// GameEvents.
	/// </summary>
	public static GameEvents instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<GameEvents>();
			}

			return _instance;
		}
	}
	
	public static bool IsDragging { get; set; }
	public static bool IsScrolling { get; set; }
	public static bool IsHorizontalScrolling { get; set; }
	
	public bool BackButtonDisabled { get; set; }
	public bool GUIButtonsDisabled { get; set; }
	
	public int TokenCount { get; set; }
	public int ExperienceCount { get; set; }
	
	public GameObject PressedButton
	{
		get { return _pressedButton; }
		set { _pressedButton = value; }
	}
	
	/// <summary>
	/// Both flags start set, so Update ignores Escape until BackButtonDisabled is cleared.
	/// </summary>
	void Awake()
	{
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;
	}
	
	void Update () 
	{ 		
		if (!BackButtonDisabled)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Debug.Log("CurrentWindow" + GameInfo.CurrentWindow.ToString());
				// Escape resumes from Pause, pauses from Game, and closes the Shop. It does
				// nothing on MainMenu, and every other window, listed or not, takes the exit path.
				switch (GameInfo.CurrentWindow) 
				{
					case Enums.Window.Pause:
	                	OnResumeButtonClick();
					break;
					case Enums.Window.Game:
	                	OnPauseButtonClick(); 
	                break;
					case Enums.Window.Dead:
	                	OnExitButtonClick(); 
	                break;
					case Enums.Window.Victory:
	                	OnExitButtonClick(); 
	                break;
					case Enums.Window.OutOfFuel:
	                	OnExitButtonClick(); 
	                break;
					case Enums.Window.Shop:
	                	UIManagerGame.instance.HideShop(); 
	                break;
					case Enums.Window.MainMenu:
						break;
					default:
	                	OnExitButtonClick(); 
	                break;
	            }
			}
		}
		
		// instant win for test, in debug builds only
		if (Debug.isDebugBuild && Input.GetKeyUp(KeyCode.F)){
			FinishLevel(GameObject.FindObjectOfType<Car>().transform);	
		}
		// instant finish boss battle for test, in debug builds only
		if (Debug.isDebugBuild && Input.GetKeyUp(KeyCode.W)){
			OnBossVictory();
		}
	}
	
	/// <summary>
	/// A call with no argument, or with any value other than CheckpointChing, plays the click.
	/// </summary>
	public void PlayUISound(Enums.UISounds sound = Enums.UISounds.Default)
	{
		switch (sound)
		{
			case Enums.UISounds.Default:
				GameSoundManager.instance.PlayClick();
				break;
			case Enums.UISounds.CheckpointChing:
				GameSoundManager.instance.PlayChing();
				break;
			default:
				GameSoundManager.instance.PlayClick();
				break;
		}
	}
	
	public void OnPauseButtonClick() 
	{		
		GameInfo.CurrentWindow = Enums.Window.Pause;
		GameManager.IsPaused = true;

		GameSoundManager.instance.TogglePause(true);
		GameSoundManager.instance.PlayPauseEffect();
		
		// At timeScale 0 physics, Invoke and WaitForSeconds all stop, so every path out of the
		// pause sets it back to 1.
		Time.timeScale = 0.0f;		
		
		UIManagerGame.instance.ShowPauseMenu();
	}

	/// <summary>
	/// Time.timeScale is reset first because the 0.75-second LoadMenu Invoke runs on scaled time
	/// and would never fire while paused. The car and head are made kinematic to freeze them during
	/// the curtain. The player returns to Tuning when the current vehicle can be upgraded, and to
	/// EpisodeSelector otherwise.
	/// </summary>
	public void OnExitButtonClick()
	{
		Time.timeScale = 1.0f;
		GameManager.IsPaused = false;
		
		GameManager.IsRunning = false;
		GameInfo.EndlessLevel = false;
		GameInfo.BossBattle = false;
		
		GameObject.FindObjectOfType<Car>().rigidbody2D.isKinematic = true;
		GameObject.FindObjectOfType<Head>().rigidbody2D.isKinematic = true;
			
		if (Shop.CanUpgrade(GameInfo.CurrentVehicle))
		{
			GameInfo.CurrentWindow = Enums.Window.Tuning;
			GameInfo.CurrentTab = Enums.Tab.Car;
		}
		else 
		{
			GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
		}
		CurtainPanel.instance.Toggle();
		
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;
		
		GameInfo.CurrentCharacter.DeactivateCharacterSkill();
		GameInfo.CurrentVehicle.DeactivateMaxUpgradeSkill();
		PlayerProgression.ShopTutorialCompleted = true;
		
		Invoke("LoadMenu", .75f);	
	}

	/// <summary>
	/// The purchase key joins "Vehicle" with the ID, so ID 3 gives "Vehicle3". When the purchase
	/// fails, the shop is shown.
	/// </summary>
	public void OnBuyVehicleClick(Transform Panel)
	{
		if (Shop.PurchaseItem(
				VehicleToBuy.CreditType, 
				VehicleToBuy.BasePrice, 
				"Vehicle"+VehicleToBuy.GetID().ToString()
			)
		)
		{
			VehicleToBuy.Bought = true;
			UIManagerGame.instance.VehicleBought(Panel);
		} else {
			UIManagerGame.instance.ShowShop();
		}
	}
	
	/// <summary>
	/// Restarting deducts the episode's fuel cost unless fuel is unlimited. For example, with Fuel
	/// 5 and FuelCost 3 the result is 2, so fuel drops to 2 and the level restarts. With Fuel 2 the
	/// result is -1, so the OutOfFuel window opens and no reload happens. Exactly enough fuel (3
	/// and 3 gives 0) is allowed.
	/// </summary>
	public void OnRestartButtonClick()
	{
		GameManager.FailCounter++;
		
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;

		// Puts each Hilight's text back to sorting order 0 before the scene reloads.
		foreach(Hilight hilight in GameObject.FindObjectsOfType<Hilight>())
			hilight.GetComponentInChildren<TextMesh>().renderer.sortingOrder = 0;
		
		GameObject.FindObjectOfType<Car>().rigidbody2D.isKinematic = true;

		if (PlayerProgression.UnlimitedFuel)
		{
			Time.timeScale = 1.0f;
			CurtainPanel.instance.Toggle();
			
			GameInfo.CurrentCharacter.DeactivateCharacterSkill();
			GameInfo.CurrentVehicle.DeactivateMaxUpgradeSkill();

			Invoke("Restart", 0.75f);
		}
		else if (PlayerProgression.Fuel - GameInfo.CurrentEpisodeData.FuelCost < 0)
		{
			Time.timeScale = 1.0f;
			GameInfo.CurrentWindow = Enums.Window.OutOfFuel;
			UIManagerGame.instance.OutOfFuel();
		}
		else
		{
			PlayerProgression.Fuel -= GameInfo.CurrentEpisodeData.FuelCost;
			
			Time.timeScale = 1.0f;
			CurtainPanel.instance.Toggle();
			
			GameInfo.CurrentCharacter.DeactivateCharacterSkill();
			GameInfo.CurrentVehicle.DeactivateMaxUpgradeSkill();

			Invoke("Restart", 0.75f);
		}
	}

	/// <summary>
	/// Saves the player data before leaving for PreloaderScene, with PreviousWindow recording that
	/// the player came from the game.
	/// </summary>
	void LoadMenu()
	{
		Time.timeScale = 1.0f;
		GameInfo.PreviousWindow = Enums.Window.Game;
		
		BellariaUtils.SavePlayerData();
		
		Application.LoadLevel("PreloaderScene");
	}

	/// <summary>
	/// Saves the player data, then reloads GameScene with the Game window set.
	/// </summary>
	void Restart()
	{		
		BellariaUtils.SavePlayerData();
		GameInfo.CurrentWindow = Enums.Window.Game;
		
		Application.LoadLevel("GameScene");
	}

	
	public void OnResumeButtonClick()
	{
		Time.timeScale = 1.0f;
		
		// During a boss countdown, IsPaused stays true even though time resumes.
		if (!GameManager.BossCountDown)
		{
			GameManager.IsPaused = false;
		}
		GameInfo.CurrentWindow = Enums.Window.Game;
		
		GameSoundManager.instance.TogglePause(false);
		
		UIManagerGame.instance.HidePauseMenu();
	}
	
	public void OnSFXButtonClick()
	{	
		GameInfo.SFXEnabled = !GameInfo.SFXEnabled;			
		// bool.ToString gives "True" or "False", so the option is stored as "TRUE" or "FALSE". The
		// "Disabled" overlay sprite, found by its path, is shown while SFX is off.
		BellariaUtils.SetOption("SFX_ENABLED", GameInfo.SFXEnabled.ToString().ToUpper());
		GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.SFXEnabled;
	}
	
	public void OnMusicButtonClick()
	{
		
		GameInfo.MusicEnabled = !GameInfo.MusicEnabled;		
		BellariaUtils.SetOption("MUSIC_ENABLED", GameInfo.MusicEnabled.ToString().ToUpper());
		GameObject.Find("Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = !GameInfo.MusicEnabled;
	}

	public void AirScoreTrigger(bool value)
	{
		if (value == true)
		{
			UIManagerGame.instance.ShowAirScore();			
		} else {			
			UIManagerGame.instance.HideAirScore();			
		}
	}
	
	/// <summary>
	/// Plays the effect at one thousandth of the score, so a score of 500 gives 0.5. Nothing
	/// happens once the player is dead.
	/// </summary>
	public void AirScoreTrigger(int value)
	{
		if (!GameManager.IsDead)
		{
			UIManagerGame.instance.SetAirScore(value);			
			GameSoundManager.instance.PlayAirScoreEffect(value*0.001f);
		}
	}
	
	public void LevelUpTrigger()
	{
		if (!GameManager.IsDead)
		{
			UIManagerGame.instance.ShowLevelUp();
			GameManager.UpdateAchievements(PlayerProgression.Stats);					
		}
	}

	public void SpinScoreTrigger(bool value)
	{
		if (value == true)
		{
			UIManagerGame.instance.ShowSpinScore();			
		} else {			
			UIManagerGame.instance.HideSpinScore();			
		}
	}
	
	/// <summary>
	/// Shows the value and plays the flip effect, unless the player is dead.
	/// </summary>
	public void SpinScoreTrigger(int value)
	{
		if (!GameManager.IsDead)
		{
			UIManagerGame.instance.SetSpinScore(value);			
			GameSoundManager.instance.PlayFlipScoreEffect();
		}
	}
	
	public void ScoreSuccesfull()
	{
		UIManagerGame.instance.UpdateExperience();
	}
	

	
	/// <summary>
	/// The cutscene fields are set before LoadMenu runs 0.75 seconds later, so the preloader can
	/// read where to go next.
	/// </summary>
	public void FinishTutorial()
	{
		// CutScene
		GameInfo.NextScene = Enums.Scene.CutScene;
		GameInfo.CutScene = Enums.CutScene.PreScene;
		
		Invoke("LoadMenu", .75f);
		CurtainPanel.instance.Toggle();
	}


	/// <summary>
	/// Episode and checkpoint numbers are 1-based, hence the -1. For episode 2, checkpoint 3, the
	/// current checkpoint is Episodes[1].Checkpoints[2], and the next is Checkpoints[3] when the
	/// episode has more than 3. On the last checkpoint FinishGame is called and the victory window
	/// still follows.
	/// </summary>
	public void FinishLevel(Transform cameraTarget)
	{

		GameManager.FailCounter = 0;

		UIManagerGame.instance.DisableBottomUI();
		
		CheckpointData currentCheckpoint = null,
			nextCheckpoint = null;
		
		currentCheckpoint = PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint-1];
		
		if (GameInfo.CurrentCheckpoint < PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints.Count)
		{
		    nextCheckpoint =  PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint];

		    // This BestTime == 0 test means "never cleared" and must run before BestTime is
		    // written below; on a first clear it moves the active position to the next checkpoint.
		    if (currentCheckpoint.BestTime == 0)
		    {
		        PlayerProgression.LastActiveEpisode = GameInfo.CurrentEpisode;
		        PlayerProgression.LastActiveCheckpoint = GameInfo.CurrentCheckpoint+1;
		        PlayerProgression.CurrentActiveEpisode = PlayerProgression.LastActiveEpisode;
		        PlayerProgression.CurrentActiveCheckpoint = PlayerProgression.LastActiveCheckpoint;
		    }
		}
		else
		{
			FinishGame();
		}
		
		GameInfo.CurrentCheckpointData = currentCheckpoint;
		GameManager.IsPaused = true;
		
		bool isNewRecord = false;
		bool isFirstEntry = true;
		int objectivesCompleted = 0;

		// Objectives are marked Done here first, so the Any check below also sees objectives
		// completed on this run.
		CalculateObjectives(currentCheckpoint, ref objectivesCompleted);
		if (currentCheckpoint.BestTime == 0)
		{
			currentCheckpoint.BestTime = GameManager.AscendingTimer;
			isNewRecord = true;			
			StatsCounter.instance.AddLevelComplete();
		}
		else 
		{
			isFirstEntry = false;
			// A best time is replaced only by a strictly lower timer.
			if (currentCheckpoint.BestTime > GameManager.AscendingTimer)
			{
				currentCheckpoint.BestTime = GameManager.AscendingTimer;
				isNewRecord = true;		
			} 
		}

		// The next checkpoint unlocks when at least one objective of this checkpoint is done,
		// whether now or earlier.
		if (currentCheckpoint.Objectives.Any(item => item.Done == true) && nextCheckpoint != null)
		{
			nextCheckpoint.Unlocked = true;
		}
		
		SmoothCamera2D.instance.SetTarget(cameraTarget);

		GameInfo.CurrentWindow = Enums.Window.Victory;
		UIManagerGame.instance.ShowVictoryWindow(objectivesCompleted, currentCheckpoint.Objectives, isNewRecord, isFirstEntry);		
		GameSoundManager.instance.PlayFanfare(true);
		Car.instance.DisableMotors(true);
	}
	
	void OnBossVictory()
	{
		// For episode 2, currentEpisodeId is 1 and nextEpisodeId is 2, both 0-based, and
		// LastActiveEpisode becomes 3, 1-based.
		int currentEpisodeId = GameInfo.CurrentEpisode - 1;
		int nextEpisodeId = GameInfo.CurrentEpisode;
		
		Time.timeScale = 1.0f;
		GameManager.IsPaused = false;
		GameManager.IsDead = false;
		GameManager.FailCounter = 0;
		GameInfo.CurrentWindow = Enums.Window.EpisodeSelector;
		
		// Rewards and progress move only on the first boss win. A vehicle reward sends the player
		// to the Garage instead of the EpisodeSelector.
		if (!GameInfo.CurrentEpisodeData.BossBeaten)
		{
			foreach(FreakData.Reward reward in PlayerProgression.Episodes[currentEpisodeId].EpisodeRewards)
			{
				reward.GetReward();
				if (reward is FreakData.VehicleReward)
				{
					GameInfo.CurrentWindow = Enums.Window.Garage;
				}									
			}
			
			PlayerProgression.LastActiveEpisode = nextEpisodeId + 1;
			PlayerProgression.LastActiveCheckpoint = 1;
			PlayerProgression.CurrentActiveEpisode = PlayerProgression.LastActiveEpisode;
			PlayerProgression.CurrentActiveCheckpoint = PlayerProgression.LastActiveCheckpoint;
			
			StatsCounter.instance.AddLevelComplete();
		}
		
		GameInfo.CurrentEpisodeData.BossBeaten = true;
		
		// The next episode is opened only when one exists, which keeps nextEpisodeId in range.
		if (GameInfo.CurrentEpisode < PlayerProgression.Episodes.Count)
		{
			PlayerProgression.Episodes[nextEpisodeId].Available = true;
			PlayerProgression.Episodes[nextEpisodeId].Checkpoints[0].Unlocked = true;
		}
		
		GameInfo.NeedShowCommitDialog = true;
		GameInfo.IsRetry = true;
		
		// CutScene
		GameInfo.NextScene = Enums.Scene.CutScene;
		GameInfo.PreviousWindow = Enums.Window.Game;
		GameInfo.CutScene = Enums.CutScene.AfterScene;
		
		BackButtonDisabled = true;
		GUIButtonsDisabled = true;

		Invoke("LoadMenu", .75f);	
		CurtainPanel.instance.Toggle();
	}
	
	void OnBossLose()
	{
		Time.timeScale = 1.0f;
		IngameCharacterController.instance.Die(Enums.DeathType.BossLose);
	}
	
	void PlayVictoryWindow()
	{
		GameSoundManager.instance.PlayVictoryWindow();
	}
	
	public void FinishEpisode(bool playerWin = true)
	{
		if (playerWin == true)
		{
			GameSoundManager.instance.PlayFanfare(true);
			OnBossVictory();
		} else 
		{
			OnBossLose();
		}
	}
	
	/// <summary>
	/// Only sets the cutscene fields; no scene is loaded here.
	/// </summary>
	public void FinishGame()
	{		
		GameInfo.CurrentVehicle.DeactivateMaxUpgradeSkill();
		// CutScene
		GameInfo.NextScene = Enums.Scene.CutScene;
		GameInfo.CutScene = Enums.CutScene.AfterScene;
		GameInfo.NextScene = Enums.Scene.CutScene;
	}

	/// <summary>
	/// The slurp sound plays even when no boost is left. In the tutorial the count comes from
	/// TutorialManager.BoostShots, with no stats and no F1 invincibility. HideFartButton receives
	/// the number of boosts left.
	/// </summary>
	public void UseBoost()
	{
		GameSoundManager.instance.PlayRedBullSlurb();
		if (!GameInfo.Tutorial)
		{
			if (GameInfo.BoostCount > 0)
			{
				Car.instance.IsFarting = true;
				IngameCharacterController.instance.FartFace();
				GameInfo.BoostCount--;
				StatsCounter.instance.AddBoost();
				
				if (instance.F1MaxUpgrade) { instance.F1Invincible = true; }
				UIManagerGame.instance.HideFartButton(GameInfo.BoostCount);				
			}
		}
		else
		{
			if (TutorialManager.instance.BoostShots > 0)
			{
				Car.instance.IsFarting = true;
				IngameCharacterController.instance.FartFace();

				TutorialManager.instance.BoostShots--;
				UIManagerGame.instance.HideFartButton(TutorialManager.instance.BoostShots);					
			}
		}
	}

	public void UseSpring()
	{
		// Springs work only while neither the front nor the rear wheel is in the air.
		if (CarInfo.isFrontAir || CarInfo.isRearAir)
			return;
		
		if (!GameInfo.Tutorial)
		{
			Car.instance.DoJump();

				GameInfo.SpringCount--;
				UIManagerGame.instance.HideSpringButton(GameInfo.SpringCount);				
		}
		else
		{
			if (TutorialManager.instance.SpringShots > 0)
			{
				Car.instance.DoJump();
				
				TutorialManager.instance.SpringShots--;
				UIManagerGame.instance.HideSpringButton(TutorialManager.instance.SpringShots);					
			}
		}
	}
	
	/// <summary>
	/// Moves to the next checkpoint, then takes the restart path, including its fuel check.
	/// </summary>
	public void OnNextButtonClick()
	{
		GameInfo.CurrentCheckpoint++;		
		GameInfo.CurrentCheckpointData = PlayerProgression.Episodes[GameInfo.CurrentEpisode-1].Checkpoints[GameInfo.CurrentCheckpoint-1];
		
		OnRestartButtonClick();
	}

	/// <summary>
	/// The tick plays and the text shows for every count; at 0 or below the text is hidden straight
	/// away.
	/// </summary>
	public void ToggleCountdown(int count)
	{
		GameSoundManager.instance.PlayCountDownTick(count);
		UIManagerGame.instance.SetCountdownText(count.ToString());
		if (count <= 0){
			EndCountdown();
		}
	}
	
	public void EndCountdown()
	{
		UIManagerGame.instance.HideCountdownText();
	}
	
	public void GetToken(int amount)
	{
		TokenCount += amount;
		if (whenGetToken != null){
			whenGetToken();
		}
	}

	/// <summary>
	/// notCompletedObjectives counts the objectives not done on entry, since each is counted before
	/// it is marked. Completed objectives are always done on reaching the finish. FastTime needs
	/// the timer below Requirement + ExtraTime, so a requirement of 30 with 5 extra passes at 34.2.
	/// BallSack objectives are skipped while no SackCounter exists. Three stars are counted only
	/// when exactly 3 are done and at least one was new this run.
	/// </summary>
	void CalculateObjectives(CheckpointData currentCheckpoint, ref int objectivesCompleted)
	{
		int notCompletedObjectives = 0;
		
		foreach(Objective objective in currentCheckpoint.Objectives)
		{
			if (!objective.Done)
			{				
				notCompletedObjectives ++;
			}
			
			if (objective is Completed)
			{
				if (!objective.Done)
				{
					objective.Done = true;
	                objectivesCompleted++;
					StatsCounter.instance.AddLevelStar();			
					Stars.instance.SetStar(objective);
				}
				else
				{
					objectivesCompleted++;	
				}			
			}
			else if (objective is FastTime)
			{
				if (!objective.Done)
				{
					if (GameManager.AscendingTimer < (objective as FastTime).Requirement + GameInfo.ExtraTime)
					{
						objective.Done = true;
						objectivesCompleted++;	
						StatsCounter.instance.AddLevelStar();		
						Stars.instance.SetStar(objective);
					}
				}
				else
				{
					objectivesCompleted++;
				}
			}
			else if (objective is NoDamage)
			{
				if (!objective.Done)
				{
					if (!GameManager.DamageTaken)
					{
						objective.Done = true;
						objectivesCompleted++;	
						StatsCounter.instance.AddLevelStar();		
						Stars.instance.SetStar(objective);
					}
				}
				else
				{
					objectivesCompleted++;	
				}
			}
			else if (objective is BallSack)
			{
				BallSack collectSacks = (objective as BallSack);
				if (SackCounter.instance != null)
				{
					if (!objective.Done)
					{
						if (SackCounter.instance.SackCount >= collectSacks.Requirement)
						{
							objectivesCompleted++;
							objective.Done = true;
							StatsCounter.instance.AddLevelStar();
							Stars.instance.SetStar(objective);
						}
					} else {
						objectivesCompleted++;					
					}
				}
			}
		}
		
		if (notCompletedObjectives > 0 && objectivesCompleted == 3)
		{
			StatsCounter.instance.AddThreeStar();
		}
	}
	
	/// <summary>
	/// Setting true cancels any pending DisableInvincible, so an earlier boost cannot end the new
	/// window early, and then schedules a fresh one. Setting false clears the flag only.
	/// </summary>
	public bool F1Invincible
	{
		get { return Invincible; }
		set {
			Invincible = value;
			if (value) { 
				CancelInvoke ("DisableInvincible");
				Invoke ("DisableInvincible", Car.FartingTime + ExtreInvincibleTime);
			}
		}
	}
	
	void DisableInvincible()
	{
		Invincible = false;
	}

	public void BatmanCarMaxUpgrade()
	{
		StartCoroutine(BatmanCarSkill());
	}
	
	/// <summary>
	/// Waits one second of scaled time, then multiplies the car's gravityScale by 0.85, so 1.0
	/// becomes 0.85. Repeated calls compound the change.
	/// </summary>
	IEnumerator BatmanCarSkill()
	{
		yield return new WaitForSeconds(1.0f);
		Car.instance.rigidbody2D.gravityScale *= 0.85f;
	}

	/// <summary>
	/// The shop is hidden before the purchase, and the credit display is refreshed afterwards,
	/// whether or not an item was given.
	/// </summary>
	public void OnPremiumCreditButtonClick(PurchaseItem purchasableItem)
	{
		UIManagerGame.instance.HideShop();
		if (purchasableItem != null)
		{
			Shop.doIapPurchase(purchasableItem, true);
		}
		UIManagerGame.instance.UpdateCredits(PlayerProgression.Credits);
	}

	public void OnCloseShopClick()
	{
		UIManagerGame.instance.HideShop();
	}

	//--- Client SDK facade
	public void OnFriendShareClicked()
	{
	}

	public void OnWeiXinShareClicked()
	{
	}

	/// <summary>
	/// An ad is requested only when the victory ad is allowed. Otherwise the no-ad dialog appears
	/// only if the SDK cannot show ads at all.
	/// </summary>
	public void OnVictoryWatchADButtonClicked()
	{
		if (UIManagerGame.instance.CanWatchVictoryAD())
		{
			VkSDK.Instance.RequestAD(DDService.OnInGameShareFinished);
		}
		else 
		{
			if (!VkSDK.Instance.CanShowAD())
				UIManagerGame.instance.ShowNoADDialog();
		}

	}

	public void OnClosePurchaseFailedDialogClicked()
	{
		UIManagerGame.instance.HidePurchaseFailDialog();
	}

	public void OnCloseNoADDialogClicked()
	{
		UIManagerGame.instance.HideNoADDialog();
	}

	//--- Client SDK facade
	public byte[] GetScreenShot()
	{
		return new byte[1];
	}

	/// <summary>
	/// Follows the same pattern as the victory ad, using the gem checks and callback from
	/// ShopPanelIngame.
	/// </summary>
	public void OnGemADRequestButtonClicked()
	{
		if (ShopPanelIngame.Instance.CanWatchGemAD())
		{
			VkSDK.Instance.RequestAD(ShopPanelIngame.Instance.WatchGemADCallback);
		}
		else {
			if (!VkSDK.Instance.CanShowAD())
				UIManagerGame.instance.ShowNoADDialog();
		}
	}

	/// <summary>
	/// Follows the same pattern, using the coin checks and callback.
	/// </summary>
	public void OnCoinADRequestButtonClicked()
	{
		if (ShopPanelIngame.Instance.CanWatchCoinAD())
		{
			VkSDK.Instance.RequestAD(ShopPanelIngame.Instance.WatchCoinADCallback);
		}
		else {
			if (!VkSDK.Instance.CanShowAD())
				UIManagerGame.instance.ShowNoADDialog();
		}
	}
}
