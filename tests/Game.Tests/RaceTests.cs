/*
 * These tests play races as a player would. Each test reboots the program through Player.Start and
 * waits for the menu. It then either sets the GameInfo fields and loads the PreloaderScene through
 * Race, or builds objects by hand. From there it drives with typed commands ("hold Gas n", "tap
 * ...", "wait n") and checks the shared static state in GameInfo, PlayerProgression and
 * GameManager, the scene objects found by path or type, and the screen text that Player.Do
 * returns. Most tests end by requiring Engine.Errors to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	// A checkpoint race as the map's play button starts it: the GameInfo fields it sets, then the PreloaderScene.
	static void Race(int episode, int checkpoint, System.Action before = null)
	{
		Player.Start();
		Player.Do("wait 3");
		Player.TutorialsDone();
		// The hook runs after the boot and the tutorials but before the level loads, so items
		// bought or counts set here are already in place when the race scene starts.
		if (before != null) before();
		GameInfo.CurrentEpisode = episode;
		// Episode and checkpoint are 1-based and the lists are 0-based, so Race(1, 2) reads
		// Episodes[0].Checkpoints[1].
		GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[episode - 1];
		GameInfo.CurrentCheckpoint = checkpoint;
		GameInfo.CurrentCheckpointData = GameInfo.CurrentEpisodeData.Checkpoints[checkpoint - 1];
		// A plain checkpoint race: neither boss, endless nor tutorial.
		GameInfo.BossBattle = GameInfo.EndlessLevel = GameInfo.Tutorial = false;
		GameInfo.NextScene = Enums.Scene.Game;
		GameInfo.CurrentWindow = Enums.Window.Game;
		Application.LoadLevel("PreloaderScene");
		// The two seconds waited give the load time to finish; the tests expect the GameScene
		// afterwards.
		Player.Do("wait 2");
	}

	/// <summary>
	/// Returns false both when no active object matches the path and when the object or any parent
	/// is inactive.
	/// </summary>
	static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
	/// <summary>
	/// Reads Car.instance, so it is only valid once Race has loaded a car.
	/// </summary>
	static float CarX { get { return Car.instance.transform.position.x; } }

	[Fact]
	public void StartingARaceLoadsTheLevelSpawnsCarAndDriverAndBuildsTerrainAhead()
	{
		Race(1, 2);
		// The first line of the screen text is the current scene's name in brackets.
		Assert.Equal("[GameScene]", Player.Do("screen").Split('\n')[0]);
		GameObject car = GameObject.FindGameObjectWithTag("Car Container");
		Assert.Equal(GameInfo.CurrentVehicle.PrefabName, car.name);
		Assert.NotNull(car.transform.FindChild("Body").GetComponentInChildren<IngameCharacterController>());
		Assert.Equal(2, Object.FindObjectOfType<RalvarexGenerator>().Checkpoint);
		// Terrain pieces are counted before and after six seconds of gas; a larger count means
		// terrain is built ahead as the car advances.
		int pieces = Object.FindObjectsOfType<TerrainEditor2D>().Length;
		Assert.True(pieces >= 3);
		Player.Do("hold Gas 6");
		Assert.True(Object.FindObjectsOfType<TerrainEditor2D>().Length > pieces);
		Assert.Contains("Startpoint/Caravan/Sign/Episode Text: Map.Hillbilly 2", Player.Do("screen"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GasDrivesTheCarAlongTheTerrainAndBrakeSlowsIt()
	{
		Race(1, 1);
		float start = CarX;
		Player.Do("hold Gas 3");
		Assert.True(GameManager.IsRunning);
		// Three seconds of gas must carry the car more than 20 units to the right.
		Assert.True(CarX - start > 20f);
		float speed = CarInfo.Speed;
		Assert.True(speed > 5f);
		// "Break" is the button's name as the game has it.
		Player.Do("hold Break 1.5");
		Assert.True(CarInfo.Speed < speed);
		Assert.False(GameManager.IsDead);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReachingTheCheckpointShowsVictoryUnlocksTheNextAndKeepsTheBestTime()
	{
		Race(1, 1);
		// Eighteen seconds of gas reach checkpoint 1; the two-second wait lets the victory panel
		// come up.
		string screen = Player.Do("hold Gas 18", "wait 2");
		Assert.Equal(Enums.Window.Victory, GameInfo.CurrentWindow);
		Assert.Contains("GUI/Victory Panel/Next Button/Label: NEXT", screen);
		Assert.Contains("Victory Panel/Challenge Container/Challenge 2/Challenge Text: Challenge.BeatTime 1:30", screen);
		CheckpointData done = PlayerProgression.Episodes[0].Checkpoints[0];
		// The stored best time must be a real run's time: above 5 and below 30 seconds.
		Assert.True(done.BestTime > 5f && done.BestTime < 30f);
		Assert.True(done.Objectives.All(o => o.Done));
		Assert.True(PlayerProgression.Episodes[0].Checkpoints[1].Unlocked);
		// Winning checkpoint 1 moves the last active checkpoint on to 2.
		Assert.Equal(2, PlayerProgression.LastActiveCheckpoint);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseResumeNextSpendsFuelAndExitSavesTheProgress()
	{
		Race(1, 1);
		// The test builds' keys for an instant win do nothing in a release build.
		Engine.PressKey(KeyCode.F);
		Engine.PressKey(KeyCode.W);
		Player.Do("wait 1");
		// The window is still Game after the keys, so no instant win happened.
		Assert.Equal(Enums.Window.Game, GameInfo.CurrentWindow);
		Player.Do("key escape");
		Assert.True(Shown("GUI/Pause Panel"));
		// Pausing stops time with timeScale 0; resuming sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Player.Do("tap SFX Button");
		Assert.False(GameInfo.SFXEnabled);
		Player.Do("tap Resume Button");
		Assert.False(Shown("GUI/Pause Panel"));
		Assert.Equal(1f, Time.timeScale);

		Player.Do("hold Gas 18", "wait 2");
		// Fuel is read after the win but before Next, so the difference is exactly one episode
		// FuelCost.
		int fuel = PlayerProgression.Fuel;
		Assert.Contains("[GameScene]", Player.Do("tap Next Button", "wait 2"));
		Assert.Equal(2, GameInfo.CurrentCheckpoint);
		Assert.Equal(fuel - GameInfo.CurrentEpisodeData.FuelCost, PlayerProgression.Fuel);
		Assert.Equal(2, Object.FindObjectOfType<RalvarexGenerator>().Checkpoint);

		// The back key pauses a race started by Next or Retry too.
		Player.Do("key escape", "tap Pause Panel/Restart Button", "wait 2", "key escape");
		Assert.True(Shown("GUI/Pause Panel"));
		// The save folder is kept so that Start(dir) reboots on the same data and reads what the
		// exit saved.
		string dir = Application.persistentDataPath;
		Assert.Contains("[MenuScene]", Player.Do("tap Exit Button", "wait 3"));
		Player.Do("quit");
		Player.Start(dir);
		Player.Do("wait 3");
		Assert.True(PlayerProgression.Episodes[0].Checkpoints[0].BestTime > 0f);
		Assert.True(PlayerProgression.Episodes[0].Checkpoints[1].Unlocked);
	}

	// Checkpoint 5's NEXT is the boss button: the boss race with its countdown.
	[Fact]
	public void TheVictoryPanelBeforeTheBossLeadsToTheBossRace()
	{
		Race(1, 5);
		Player.Do("hold Gas 18", "wait 2");
		// The boss_button tag is what marks Next as leading to the boss race.
		Assert.Equal("boss_button", GameObject.Find("Victory Panel/Next Button").tag);
		string screen = Player.Do("tap Next Button", "wait 2");
		Assert.Contains("GUI/Top Bar/Countdown: ", screen);
		// The boss race counts as checkpoint 6.
		Assert.Equal(6, GameInfo.CurrentCheckpoint);
		Assert.True(GameInfo.BossBattle);
		Assert.NotNull(AiCar.instance);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TokensAddCreditsTimesTheMagnificationAndTheMagnetPullsThem()
	{
		Race(1, 1, () => GameInfo.GetFreakItem(Enums.FreakItem.Magnet).Buy = true);
		// Set after the load, so the race uses it. Each gain is doubled, which is why the total
		// must be even; TokenCount must track that same total.
		GameManager.TokenMagnification = 2f;
		int credits = PlayerProgression.Credits;
		Player.Do("hold Gas 8");
		// Either the magnet object is found under the driver's head or the Head component reports
		// it active.
		Assert.True(Shown("Body/Dude(Clone)/Head/Magnet") || Object.FindObjectOfType<Head>().Magnet.activeSelf);
		int gained = PlayerProgression.Credits - credits;
		Assert.True(gained > 0);
		Assert.Equal(gained, GameEvents.instance.TokenCount);
		Assert.Equal(0, gained % 2);
		Assert.Contains("GUI/Top Bar/Coins Text: " + PlayerProgression.Credits, Player.Do("screen"));
	}

	[Fact]
	public void BoostAndSpringSpendTheirCountsAndGreyTheirButtons()
	{
		Race(1, 1, () =>
		{
			GameInfo.GetFreakItem(Enums.FreakItem.Boost).Buy = true;
			// Two boosts and one spring: one use leaves a boost but no spring.
			GameInfo.BoostCount = 2;
			GameInfo.GetFreakItem(Enums.FreakItem.Spring).Buy = true;
			GameInfo.SpringCount = 1;
		});
		Player.Do("hold Gas 1");
		Player.Do("tap Boost");
		Assert.True(Car.instance.IsFarting);
		Assert.Equal(1, GameInfo.BoostCount);
		// Just after a boost the button's collider is off. After the six-second wait it is on
		// again, while the spring, now at zero, stays off.
		Assert.False(GameObject.Find("Bottom Bar/Boost").GetComponent<Collider2D>().enabled);
		Player.Do("tap Spring");
		Assert.Equal(0, GameInfo.SpringCount);
		Assert.Contains("GUI/Bottom Bar/Spring/amount: 0", Player.Do("wait 6"));
		Assert.False(GameObject.Find("Bottom Bar/Spring").GetComponent<Collider2D>().enabled);
		Assert.True(GameObject.Find("Bottom Bar/Boost").GetComponent<Collider2D>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HeadHitsCostTheHelmetThenHealthThenTheCarExplodesAndGameOverShows()
	{
		Race(1, 1, () => GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Buy = true);
		// Dropped on its roof: the head meets the road.
		Transform container = Car.instance.transform.parent;
		container.position = Car.instance.transform.position;
		Car.instance.transform.localPosition = Vector3.zero;
		container.rotation = Quaternion.Euler(0f, 0f, 180f);
		container.position += new Vector3(0f, 2f, 0f);
		Player.Do("hold Gas 1", "wait 6");
		// The first head hit uses up the helmet; later hits lead to death.
		Assert.False(GameInfo.HelmetEnabled);
		Assert.True(GameManager.IsDead);
		string screen = Player.Do("wait 4");
		// After the explosion the car's body no longer moves under physics.
		Assert.True(Car.instance.rigidbody2D.isKinematic);
		Assert.Equal(Enums.Window.Dead, GameInfo.CurrentWindow);
		Assert.Contains("GUI/Game Over Panel/Episode Text: Map.Hillbilly 1", screen);
		Assert.Contains("GUI/Game Over Panel/Restart Button/Restart Sprite/Fuel Text: " + GameInfo.CurrentEpisodeData.FuelCost, screen);
	}

	[Fact]
	public void TheTorchCatchesACarThatStops()
	{
		Race(1, 1);
		// The car drives 3.5 seconds, then brakes 2 seconds to a stop, which starts the torch.
		Player.Do("hold Gas 3.5", "hold Break 2");
		Assert.True(GameManager.DynamiteRunning);
		Assert.False(GameManager.IsDead);
		// Ten seconds standing still let the torch reach the car.
		Player.Do("wait 10");
		Assert.True(GameManager.IsDead);
	}

	[Fact]
	public void InGameShopAndAdsAnswerUnpaidAndNoAds()
	{
		// Credits are zeroed before the load, so nothing in the shop is affordable.
		Race(1, 1, () => BellariaUtils.SetCredits(0));
		// Over the time limit: two stars, so a vehicle is offered.
		Player.Do("hold Gas 2");
		// 500 on the race timer pushes the run over the time limit, so only two stars are earned.
		GameManager.AscendingTimer = 500f;
		string screen = Player.Do("hold Gas 16", "wait 2");
		Assert.Contains("NotBoughtVehicle/buy-button/price-text", screen);
		FreakData.Vehicle offered = GameEvents.instance.VehicleToBuy;
		Player.Do("tap Victory Panel/Right Container/NotBoughtVehicle/buy-button");
		// With zero credits the buy button only opens the shop; the vehicle stays unbought.
		Assert.False(offered.Bought);
		Assert.True(Shown("GUI/Shop Panel"));
		Assert.True(Shown("GUI/Shop Panel/Credits/Out Of Order"));
		Player.Do("tap Gem AD Button");
		Assert.True(Shown("GUI/No AD Dialog"));
		Player.Do("tap No AD Dialog/Close Button");
		Assert.False(Shown("GUI/No AD Dialog"));
		Player.Do("tap Shop Panel/Close Button");
		Assert.False(Shown("GUI/Shop Panel"));
		Assert.Equal(Enums.Window.Victory, GameInfo.CurrentWindow);
		Assert.Equal(0, PlayerProgression.PremiumCredits);
	}

	// A jump: the balloon opens by itself as the car falls, and the landing turns the air score into experience and a
	// level-up.
	[Fact]
	public void AJumpOpensTheBalloonAndTheLandingGivesExperienceAndALevelUp()
	{
		Race(1, 1, () => GameInfo.GetFreakItem(Enums.FreakItem.ballon).Buy = true);
		FreakData.Character driver = GameInfo.CurrentCharacter;
		// Experience one short of the current level's threshold makes any landing score level the
		// driver up; level 1 uses ExpForUpgrade[0].
		driver.CurrentExp = driver.ExpForUpgrade[driver.CurrentLevel - 1] - 1;
		int level = driver.CurrentLevel;
		Player.Do("hold Gas 2");
		// Lifting the container 25 units starts a long fall.
		Car.instance.transform.parent.position += new Vector3(0f, 25f, 0f);
		// The normal gravity is read before the balloon opens, to compare with later.
		float gravity = Car.instance.rigidbody2D.gravityScale;
		Player.Do("wait 0.5");
		// Half a second into the fall the balloon is still closed; a second in it is open, with
		// gravity cut to a fifth.
		Assert.False(Car.instance.transform.FindChild("Ballon").gameObject.activeSelf);
		Player.Do("wait 0.5");
		Assert.True(Car.instance.transform.FindChild("Ballon").gameObject.activeSelf);
		Assert.Equal(gravity / 5f, Car.instance.rigidbody2D.gravityScale);
		string screen = Player.Do("wait 4");
		// Once landed the balloon closes and gravity returns to its normal value.
		Assert.False(Car.instance.transform.FindChild("Ballon").gameObject.activeSelf);
		Assert.Equal(gravity, Car.instance.rigidbody2D.gravityScale);
		Assert.True(GameEvents.instance.ExperienceCount > 0);
		Assert.Equal(level + 1, driver.CurrentLevel);
		Assert.Contains("GUI/Top Bar/Level Text: " + (level + 1), screen);
		Assert.Empty(Engine.Errors);
	}

	// Episode 5: the Escobar car's sacks are counted by the SackCounter over its basket; the checkpoint judges the
	// BallSack objective by that count.
	[Fact]
	public void Episode5SackObjectiveIsJudgedByTheSacksStillInTheBasket()
	{
		Race(5, 3, () =>
		{
			// The Escobar car is chosen and marked bought before the load, so the race spawns it
			// with its sacks.
			GameInfo.CurrentVehicle = PlayerProgression.Vehicles.First(v => v is FreakData.EscobarCar);
			GameInfo.CurrentVehicle.Bought = true;
		});
		Assert.Contains("GUI/Top Bar/Left Corner/Stars/Special Delivery Text: 3/3", Player.Do("hold Gas 1"));
		// Moving Middlesack 10 left and 5 up takes it out of the basket, so the count drops from
		// 3/3 to 2/3.
		GameObject.Find("Middlesack").transform.position += new Vector3(-10f, 5f, 0f);
		Assert.Contains("GUI/Top Bar/Left Corner/Stars/Special Delivery Text: 2/3", Player.Do("wait 0.5"));
		string screen = Player.Do("hold Gas 20", "wait 2");
		Assert.Contains("Victory Panel/Challenge Container/Challenge 3/Challenge Text: Challenge.DeliverThreeSacks", screen);
		CheckpointData done = PlayerProgression.Episodes[4].Checkpoints[2];
		Assert.True(done.Objectives[0].Done);
		// The first objective is met, yet the sack objective fails because only two sacks arrived.
		Assert.False(done.Objectives.OfType<BallSack>().Single().Done);
		Assert.Empty(Engine.Errors);
	}

	// Two whole front flips in one jump score two flips on the HUD.
	[Fact]
	public void EachWholeTurnInTheAirCountsOneFlip()
	{
		Race(1, 1);
		Player.Do("hold Gas 1");
		Transform body = Car.instance.transform;
		// A point 30 units above the car, high enough for the whole spin to happen in the air.
		Vector3 air = body.position + new Vector3(0f, 30f, 0f);
		float angle = body.eulerAngles.z;
		string screen = null;
		// 750 degrees forward, 30 a step.
		for (int step = 1; step <= 25; step++)
		{
			// The body is put back at that point every step so it never lands. It then turns a
			// further 30 degrees clockwise: 25 steps of 30 make 750 degrees, two whole turns and
			// 30 more.
			body.position = air;
			body.rotation = Quaternion.Euler(0f, 0f, angle - 30f * step);
			screen = Player.Do("wait 0.02");
		}
		// The spin score text must start with 1000-.
		Assert.Contains("GUI/Top Bar/Spin Score: 1000-", screen);
	}

	// The GameScene played directly, before any progression: the level's generator seeds the session, and the ghost
	// saved for its checkpoint stays.
	[Fact]
	public void ALevelPlayedDirectlySeedsTheSessionFromItsGeneratorAndKeepsTheSavedGhost()
	{
		Player.Start();
		Player.Do("wait 3");
		// A ghost of one position and one rotation is saved under the same pair of numbers that
		// LoadGhostCar(1, 1) reads back.
		BellariaUtils.SaveGhostCar(new GhostCarData
		{
			Positions = new List<BellariaVector3> { new BellariaVector3(Vector3.one) },
			Rotations = new List<BellariaQuaternion> { new BellariaQuaternion(Quaternion.identity) },
		}, 1, 1);
		// Marks progression as not set up, the state in which the level seeds the session itself.
		PlayerProgression.Initialized = false;
		Application.LoadLevel("GameScene");
		Player.Do("wait 2");
		Assert.Single(BellariaUtils.LoadGhostCar(1, 1).Positions);
		RalvarexGenerator generator = Object.FindObjectOfType<RalvarexGenerator>();
		Assert.NotNull(generator);
		// The session's vehicle and checkpoint must come from the generator found in the level.
		Assert.Equal(generator.SpeedUpgrades, GameInfo.CurrentVehicle.TopSpeedUpgrades);
		Assert.Equal(generator.Checkpoint, GameInfo.CurrentCheckpoint);
		Assert.Empty(Engine.Errors);
	}

	// ---- rules under the jobs ----

	// Checks whose hits start with the object's own collider: a boss's big front tire and small rear tire on the road are
	// grounded, by their own rays or the fallback rays, and a token over a board is placed elsewhere.
	[Fact]
	public void ChecksThatMeetTheirOwnColliderStillSeeTheTerrainOrBoardBesideIt()
	{
		Race(1, 1);
		// Everything is built 500 units up, away from the level's own terrain.
		Vector3 far = new Vector3(0f, 500f, 0f);
		EdgeCollider2D road = new GameObject("Terrain").AddComponent<EdgeCollider2D>();
		road.points = new[] { new Vector2(-10f, 0f), new Vector2(10f, 0f) };
		road.transform.position = far;
		AiCarController ai = new GameObject("Boss Frame").AddComponent<AiCarController>();
		// The controller is disabled; the test reads only the wheel flags that the tire components
		// set on it.
		ai.enabled = false;
		ai.frame = ai.transform;
		foreach (float radius in new[] { 1.6f, 0.5f })
		{
			GameObject tire = new GameObject(radius > 1f ? "Front Tire" : "Rear Tire");
			// The front tire (radius 1.6) sits 3 units right and the rear (radius 0.5) 3 units
			// left. Each is centred one radius above the road, so each touches it at y 500.
			tire.transform.position = far + new Vector3(radius > 1f ? 3f : -3f, radius, 0f);
			tire.AddComponent<CircleCollider2D>().radius = radius;
			tire.AddComponent<WheelTouchingGround>().carController = ai;
		}
		Player.Do("wait 0.1");
		Assert.True(ai.fWheelDown);
		Assert.True(ai.rWheelDown);
		// Upside down the frame's rays point away from the road; the straight-down fallback meets it.
		ai.frame.rotation = Quaternion.Euler(0f, 0f, 180f);
		Player.Do("wait 0.1");
		Assert.True(ai.rWheelDown);

		TokenCollect token = Object.FindObjectOfType<TokenCollect>();
		GameObject board = new GameObject("Board");
		board.tag = "board";
		board.AddComponent<BoxCollider2D>();
		// Token and board are put on the same point, 50 units right of the test road, so they
		// overlap.
		board.transform.position = token.transform.position = far + new Vector3(50f, 0f, 0f);
		Assert.True(token.CheckOverlapping());
	}

	[Fact]
	public void CarSettingsScaleFromMinToMaxWithTheUpgrades()
	{
		FreakData.DolanCar dolan = new FreakData.DolanCar();
		Car.CarSettings s = new Car.CarSettings();
		// With no upgrades the values already sit one step of seven above the minimum: torque
		// -4000 + (-10000 - -4000) / 7 ≈ -4857.14, and balance 0.5 + 0.5 / 7.
		dolan.CarSettings.GetSettings(ref s, dolan);
		Assert.Equal(-4000f + -6000f / 7f, s.torque, 2);
		Assert.Equal(0.5f + 0.5f / 7f, s.balance, 4);
		dolan.TopSpeedUpgrades = dolan.SuspensionUpgrades = 7;
		dolan.CarSettings.GetSettings(ref s, dolan);
		// At seven upgrades torque reaches its maximum of -10000.
		Assert.Equal(-10000f, s.torque, 2);
		Assert.Equal(0.25f, s.bodyGrip, 4);
		// The next upgrade is priced as the sixth vehicle's.
		dolan.Bought = true;
		// Ten thousand credits are enough for that next upgrade.
		PlayerProgression.Credits = 10000;
		Assert.True(Shop.CanUpgrade(dolan));
	}

	[Fact]
	public void RetryWithTooLittleFuelShowsTheOutOfFuelPanel()
	{
		Race(1, 1);
		// One unit short of the episode's fuel cost, so a retry cannot be paid for.
		PlayerProgression.Fuel = GameInfo.CurrentEpisodeData.FuelCost - 1;
		Player.Do("tap Pause Button", "tap Pause Panel/Restart Button", "wait 2");
		Assert.True(Shown("GUI/Out Of Fuel Panel"));
		Assert.Equal(Enums.Window.OutOfFuel, GameInfo.CurrentWindow);
		// The refused retry takes no fuel.
		Assert.Equal(GameInfo.CurrentEpisodeData.FuelCost - 1, PlayerProgression.Fuel);
	}

	[Fact]
	public void TheGeneratorLaysItsBlocksInOrderEndingAtTheCheckpoint()
	{
		Race(1, 1);
		// Ramp (101 points) and half the hill (202) before the start and checkpoint pieces (202).
		Assert.Equal(101 + 101 + 202, RalvarexGenerator.Length);
		Player.Do("hold Gas 8");
		Transform checkpoint = Object.FindObjectOfType<Checkpoint>().transform;
		// The checkpoint piece stands at x 400.
		Assert.Equal(400f, checkpoint.position.x);
		// Five pieces either have more than two edge points or lie at or before x 400.
		Assert.Equal(5, Object.FindObjectsOfType<TerrainEditor2D>().Count(t => t.GetComponent<EdgeCollider2D>().points.Length > 2 || t.transform.position.x <= 400f));
	}
}
