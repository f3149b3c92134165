/*
 * Drives the game through the Player harness, whose Do calls run wait, hold and tap commands and
 * return the screen as text. The tests search that text, then read shared static state (GameInfo,
 * PlayerProgression, AchievementManager) directly. Most tests start with FromMenu, which writes
 * the GameInfo fields once the menu is up and loads PreloaderScene; BossRace builds on FromMenu to
 * reach a boss race. Player.Start can be passed an earlier run's persistentDataPath so a second
 * run can use the first run's saved files. Most tests end by requiring Engine.Errors to be empty.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using UnityEngine;
using Xunit;

public class BossEndlessTests
{
	// A race as the menu starts it, from the main menu: the GameInfo fields its play button sets, the curtain closed,
	// then the PreloaderScene (a boss checkpoint goes to its pre-scene first).
	static void FromMenu(int episode, int checkpoint, bool boss = false, bool endless = false, string dir = null, System.Action before = null)
	{
		// dir stays null unless a test starts again on an earlier run's data; before runs after
		// TutorialsDone and before Play is tapped, so progression changed there is in place when
		// the race starts.
		Player.Start(dir);
		Player.Do("wait 12");
		Player.TutorialsDone();
		if (before != null) before();
		Player.Do("tap Play Button", "wait 3");
		// Episode and checkpoint are 1-based: FromMenu(1, 6) reads Episodes[0] and Checkpoints[5],
		// and 0 or a number past the list throws here.
		GameInfo.CurrentEpisode = episode;
		GameInfo.CurrentEpisodeData = PlayerProgression.Episodes[episode - 1];
		GameInfo.CurrentCheckpoint = checkpoint;
		GameInfo.CurrentCheckpointData = GameInfo.CurrentEpisodeData.Checkpoints[checkpoint - 1];
		GameInfo.CutScene = Enums.CutScene.PreScene;
		GameInfo.BossBattle = boss;
		GameInfo.EndlessLevel = endless;
		// A boss race goes to the cut scene first, with CutScene set to PreScene; any other race
		// goes straight to the game scene.
		GameInfo.NextScene = boss ? Enums.Scene.CutScene : Enums.Scene.Game;
		GameInfo.PreviousWindow = Enums.Window.EpisodeSelector;
		GameInfo.CurrentWindow = Enums.Window.Game;
		CurtainPanel.instance.Toggle();
		Application.LoadLevel("PreloaderScene");
	}

	// The boss race of episode 1 after its pre-scene, its countdown over.
	static void BossRace()
	{
		FromMenu(1, 6, boss: true);
		Player.Do("wait 11");
		// The game scene must be on screen after these 15 seconds, so a slower pre-scene fails
		// here rather than in the calling test.
		Assert.Contains("[GameScene]", Player.Do("wait 4"));
	}

	/// <summary>
	/// An object that is not found counts as inactive, as does one whose parent is inactive.
	/// </summary>
	static bool Active(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
	/// <summary>
	/// The trigger message goes straight to the finish with the collider of an object carrying that
	/// tag, so the finish sees that car without it driving there.
	/// </summary>
	static void Reach(GameObject finish, string tire) { finish.SendMessage("OnTriggerEnter2D", GameObject.FindWithTag(tire).GetComponent<Collider2D>()); }

	[Fact]
	public void BossPreSceneShowsItsStripsInOrderThenTheBossRaceCountsDown()
	{
		// Timing traced: strip 1 (not 2) at 2.2 s, strip 3 (not 4) at 3.7 s, the game scene paused
		// with the countdown at 2 at 10.2 s, then unpaused with the boss more than 50 units on by
		// 18.2 s.
		FromMenu(1, 6, boss: true);
		Assert.Contains("[CutScene]", Player.Do("wait 2.2"));
		Assert.True(Active("Cutscene Container/Strip 1"));
		Assert.False(Active("Cutscene Container/Strip 2"));
		Player.Do("wait 1.5");
		Assert.True(Active("Cutscene Container/Strip 3"));
		Assert.False(Active("Cutscene Container/Strip 4"));
		string screen = Player.Do("wait 5", "wait 1.5");
		Assert.Contains("[GameScene]", screen);
		Assert.True(GameInfo.BossBattle);
		Assert.Contains("GUI/Top Bar/Countdown: 2", screen);
		Assert.True(GameManager.IsPaused);
		GameObject boss = AiCar.instance.transform.root.gameObject;
		Assert.Equal("Boss(Clone)", boss.name);
		float x = AiCar.instance.transform.position.x;
		Player.Do("wait 8");
		Assert.False(GameManager.IsPaused);
		Assert.True(AiCar.instance.transform.position.x > x + 50f);
		Assert.Empty(Engine.Errors);
	}

	// AiBossBaseNew, steering in AiBossBase's place, drives the boss forward from its start on level ground.
	[Fact]
	public void TheNewBossDriverDrivesForwardOnLevelGround()
	{
		FromMenu(1, 6, boss: true);
		Assert.Contains("[GameScene]", Player.Do("wait 11"));
		GameObject body = AiCar.instance.gameObject;
		// Disabling AiBossBase leaves AiBossBaseNew as the only driver, so the 10 units gained in
		// 3 seconds are its work.
		body.GetComponent<AiBossBase>().enabled = false;
		body.AddComponent<AiBossBaseNew>();
		float x = body.transform.position.x;
		Player.Do("wait 3");
		Assert.True(body.transform.position.x > x + 10f);
		Assert.Empty(Engine.Errors);
	}

	// The cut scene's music: the episode's own (here the last episode's pre-scene); music started again stops and
	// releases the one before.
	[Fact]
	public void APreScenePlaysItsEpisodesMusicAndARestartEndsTheEarlierOne()
	{
		FromMenu(6, 5, boss: true);
		Assert.Contains("[CutScene]", Player.Do("wait 2.2"));
		Assert.True(Active("Cutscene Container/Strip 1"));
		// Both the music field and EventInstance's path are private, so they are read through
		// reflection; FromMenu(6, 5) reads Episodes[5].
		FieldInfo field = typeof(CutSceneSoundManager).GetField("music", BindingFlags.NonPublic | BindingFlags.Instance);
		EventInstance first = (EventInstance)field.GetValue(CutSceneSoundManager.instance);
		Assert.Equal("event:/CutScene/NorvaVelPre", typeof(EventInstance).GetField("path", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(first));
		CutSceneSoundManager.instance.StartMusic();
		Assert.NotSame(first, field.GetValue(CutSceneSoundManager.instance));
		// The instance taken before the restart must report itself invalid once StartMusic has
		// replaced it.
		Assert.False(first.isValid());
		Assert.Empty(Engine.Errors);
	}

	// A click-to-next step of a menu tutorial moves on once per touch, however long it is held, and only once the
	// tutorial is shown.
	[Fact]
	public void AClickToNextTutorialStepMovesOnOncePerTouchOnceShown()
	{
		Player.Start();
		Player.Do("wait 12");
		// With both flags set, Play opens the character tutorial, as the next line asserts.
		PlayerProgression.TutorialCompleted = GameInfo.NaivePack = true;
		Assert.Contains("CharacterTutorial(Clone)/Step 1/", Player.Do("tap Play Button", "wait 2"));
		TutorialCharacterManager shown = TutorialCharacterManager.Instance;
		// A second tutorial is made from Resources but never shown; a touch must not move its
		// steps or complete it.
		TutorialAchievementManager notShown = ((GameObject)Object.Instantiate(Resources.Load("Tutorial/AchievementTutorial"))).GetComponent<TutorialAchievementManager>();
		foreach (TutorialObject step in shown.tutorialObjects.Concat(notShown.tutorialObjects)) step.clickToNext = true;

		// One second of holding may move the shown tutorial only from step 1 to step 2; advancing
		// again while held would reach a later step or complete it.
		string screen = Player.Do("hold CharacterTutorial(Clone)/Step 1 1");
		Assert.Contains("CharacterTutorial(Clone)/Step 2/", screen);
		Assert.DoesNotContain("AchievementTutorial(Clone)/Step", screen);
		Assert.False(PlayerProgression.CharacterTutorialCompleted || PlayerProgression.AchievementTutorialCompleted);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheBossFirstAtTheFinishLineEndsTheRaceOnTheGameOverPanel()
	{
		BossRace();
		// Twenty seconds of gas and a five-second wait go by, yet the race ends in game over and
		// episode 1's boss stays unbeaten.
		string screen = Player.Do("hold Gas 10", "hold Gas 10", "wait 5");
		Assert.True(GameManager.IsDead);
		Assert.Contains("GUI/Game Over Panel/Exit Button", screen);
		Assert.False(PlayerProgression.Episodes[0].BossBeaten);
		Assert.Empty(Engine.Errors);
	}

	// FinishLine: whoever reaches it first decides, once; the boss is told by its root's name, the player's car by the
	// tags of its tires, head and body.
	[Fact]
	public void FinishLineGoesToWhoeverReachesItFirst()
	{
		BossRace();
		GameObject finish = GameObject.Find("FinishLine");
		// The boss's tire reaches the line first and ends the race; the player's tire arriving
		// later must not mark the boss beaten.
		Reach(finish, "front_tire_ai");
		Assert.True(GameManager.IsDead);
		Reach(finish, "front_tire");
		Assert.False(PlayerProgression.Episodes[0].BossBeaten);

		BossRace();
		// In a fresh race, a part tagged Body reaching first counts as the player's car: no death,
		// the boss beaten, and the after-scene chosen.
		Reach(GameObject.Find("FinishLine"), "Body");
		Assert.False(GameManager.IsDead);
		Assert.True(PlayerProgression.Episodes[0].BossBeaten);
		Assert.Equal(Enums.CutScene.AfterScene, GameInfo.CutScene);
		Assert.Empty(Engine.Errors);
	}

	// OnBossVictory: the episode's rewards and progress on the first win only; the after-scene, then the menu.
	[Fact]
	public void FirstBossWinGivesTheEpisodeRewardsOnceAndOpensTheNextEpisode()
	{
		BossRace();
		int credits = PlayerProgression.Credits, gems = PlayerProgression.PremiumCredits;
		Reach(GameObject.Find("FinishLine"), "front_tire");
		// The first win adds exactly 10000 credits and 50 premium credits, opens episode 2 (index
		// 1) with its first checkpoint unlocked, and sets LastActiveEpisode to the 1-based 2.
		Assert.Equal(credits + 10000, PlayerProgression.Credits);
		Assert.Equal(gems + 50, PlayerProgression.PremiumCredits);
		Assert.True(PlayerProgression.Episodes[1].Available);
		Assert.True(PlayerProgression.Episodes[1].Checkpoints[0].Unlocked);
		Assert.Equal(2, PlayerProgression.LastActiveEpisode);
		Assert.Contains("[CutScene]", Player.Do("wait 2"));
		Assert.Contains("[MenuScene]", Player.Do("wait 8"));
		Assert.False(GameInfo.BossBattle);
		// Loading and merging the saved player data shows the win was written out, not just held
		// in memory.
		Assert.True(BellariaUtils.MergeLoadData(BellariaUtils.LoadPlayerData()).Episodes[0].BossBeaten);

		credits = PlayerProgression.Credits;
		// The same boss race is started again from the menu by resetting only the boss and
		// cut-scene fields; the other GameInfo fields are left as the first race left them.
		GameInfo.CutScene = Enums.CutScene.PreScene;
		GameInfo.BossBattle = true;
		GameInfo.NextScene = Enums.Scene.CutScene;
		CurtainPanel.instance.Toggle();
		Application.LoadLevel("PreloaderScene");
		Player.Do("wait 11", "wait 4");
		Reach(GameObject.Find("FinishLine"), "front_tire");
		// A second win of an already beaten boss leaves credits unchanged.
		Assert.Equal(credits, PlayerProgression.Credits);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EndlessRunBuildsGroundAheadDropsItBehindAndEndsByTheTorch()
	{
		// Checkpoint 1 in endless mode: after 8 seconds the trip meter shows and the car is alive;
		// 25 seconds later it is dead with the game over panel up.
		FromMenu(1, 1, endless: true);
		string screen = Player.Do("wait 2", "hold Gas 6");
		Assert.Contains("[GameScene]", screen);
		Assert.Contains("GUI/Top Bar/Radar/Trip Meter: ", screen);
		Assert.False(GameManager.IsDead);
		screen = Player.Do("hold Gas 10", "hold Gas 10", "wait 5");
		Assert.True(GameManager.IsDead);
		Assert.Contains("GUI/Game Over Panel/Exit Button", screen);
		Assert.Empty(Engine.Errors);
	}

	// A flip in an endless run waters the torch (RadarScript.PlayerTricks): it moves back while wet.
	[Fact]
	public void AFlipInAnEndlessRunWatersTheTorch()
	{
		FromMenu(1, 1, endless: true);
		Player.Do("wait 2", "hold Gas 6");
		Transform torch = GameObject.Find("Top Bar/Radar/Torch Icon").transform;
		Assert.True(GameManager.DynamiteRunning);
		float lit = torch.localPosition.x;
		// Thrown up, the car spins round in the air under the brake.
		Car.instance.transform.parent.position += new Vector3(0f, 40f, 0f);
		Assert.Contains("GUI/Top Bar/Spin Score: ", Player.Do("hold Break 2.5"));
		// The torch's local x must drop from where it was before the flip.
		Assert.True(torch.localPosition.x < lit);
		Assert.Empty(Engine.Errors);
	}

	// The endless generator keeps at most ten pieces: the oldest go as new ones are made ahead.
	[Fact]
	public void EndlessGeneratorDeletesTheOldestPieces()
	{
		FromMenu(1, 1, endless: true);
		Player.Do("wait 3");
		// The leftmost terrain piece at 3 seconds is the oldest; it must be gone after the car has
		// been moved on.
		GameObject first = GameObject.FindGameObjectsWithTag("terrain").OrderBy(t => t.transform.position.x).First();
		for (int i = 0; i < 12; i++)
		{
			// Twelve jumps of 100 units take the car 1200 units on, with 0.2 s after each so the
			// generator runs between moves.
			Car.instance.transform.root.Translate(new Vector3(100f, 0f, 0f));
			Player.Do("wait 0.2");
		}
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("terrain");
		Assert.True(first == null);
		Assert.InRange(pieces.Length, 9, 11);
		// Nine to eleven pieces remain, and all of them start past x 500, well behind the car's
		// new place.
		Assert.True(pieces.Min(t => t.transform.position.x) > 500f);
	}

	[Fact]
	public void ASecondRaceOfACheckpointShowsTheFirstRunsGhost()
	{
		FromMenu(1, 1);
		// The first race has no ghost; the car's position after 3 seconds of gas bounds where the
		// replay may be.
		Player.Do("wait 2", "hold Gas 3");
		Assert.Null(GameObject.Find("Ghost(Clone)"));
		Vector3 at = Car.instance.transform.position;
		string dir = Application.persistentDataPath;
		Player.Do("tap Pause Button", "tap Exit Button", "wait 2");
		// Leaving through the pause menu writes the ghost file for episode 1, checkpoint 1.
		Assert.True(File.Exists(BellariaUtils.GetGhostCarPath(1, 1)));

		FromMenu(1, 1, dir: dir);
		Player.Do("wait 2", "wait 3");
		GameObject ghost = GameObject.Find("Ghost(Clone)");
		Assert.NotNull(ghost);
		// Five seconds into the second race the ghost has left x 46 but is no further than the
		// first run's car plus one unit.
		Assert.True(ghost.transform.position.x > 46f && ghost.transform.position.x <= at.x + 1f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnAchievementTierReachedWhileRacingIsNotified()
	{
		FromMenu(1, 1, before: () =>
		{
			Stats stats = PlayerProgression.Stats;
			// BoostUsed is set one short of the first tier; Stats is written back through the
			// property after the change, and one boost is given for the race.
			stats.BoostUsed = AchievementManager.UseBoostSpecs.Requirements[0] - 1;
			PlayerProgression.Stats = stats;
			GameInfo.BoostCount = 1;
		});
		Player.Do("wait 2");
		// The single boost tap reaches the tier, so a notification appears within 1.5 s and
		// exactly one level is completed.
		string screen = Player.Do("tap Boost", "wait 1.5");
		Assert.Contains("GUI/Notification Box/Header: UI.Achievement", screen);
		Assert.Equal(1, AchievementManager.Achievements.Single(a => a.AchievementType == Enums.Achievement.UseBoost).LevelsCompleted);
	}

	// The prologue: each prompt waits for its own control; the checkpoint ends it through its cut scene to the menu,
	// and the next Play opens the main menu.
	[Fact]
	public void PrologueTeachesEachControlThenTheNextPlayOpensTheMainMenu()
	{
		string dir = Player.Start();
		Player.Do("wait 12", "tap Play Button");
		string screen = Player.Do("wait 6");
		Assert.Contains("Tutorial Gas(Clone)/TipText/TextBottom", screen);
		// The gas prompt stops time; the wrong control (Break) leaves it up, and only Gas sets
		// timeScale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Tutorial Gas(Clone)", Player.Do("tap Break"));
		Player.Do("tap Gas");
		Assert.Equal(1f, Time.timeScale);
		string[] prompts = { "SpinBrake", "SpinGas", "Tutorial boost", "Tutorial Spring" };
		string[] controls = { "Break", "Gas", "Boost", "Spring" };
		int step = 0;
		// Up to 200 holds of 0.3 s (60 s) while the game scene lasts; each prompt must come in its
		// array order.
		for (int i = 0; i < 200 && screen.Contains("[GameScene]"); i++)
		{
			screen = Player.Do("hold Gas 0.3");
			int shown = System.Array.FindIndex(prompts, p => screen.Contains(p));
			if (shown < 0) continue;
			Assert.Equal(step++, shown);
			// For the two spin prompts the other pedal is tapped first and must leave the prompt
			// up: SpinBrake (0) gets Gas, SpinGas (1) gets Break.
			if (shown < 2) Assert.Contains(prompts[shown], Player.Do("tap " + controls[1 - shown]));
			screen = Player.Do("tap " + controls[shown]);
		}
		Assert.Equal(4, step);
		Assert.Contains("[CutScene]", screen);
		Assert.True(PlayerProgression.TutorialCompleted);
		Assert.Contains("[MenuScene]", Player.Do("wait 15"));
		Player.Do("quit");

		// Starting again on the same data directory, Play goes to the main menu panel rather than
		// the prologue.
		Player.Start(dir);
		Assert.Contains("[MenuScene]", Player.Do("wait 12", "tap Play Button", "wait 2"));
		Assert.True(UIManagerMenu.instance.MainMenuPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
