/*
 * End-to-end tests that launch the game through Player, drive it with text commands (waits, taps,
 * key presses and quit), then check the screen text Player.Do returns along with static progress,
 * settings and engine state. Player.Start returns a data directory, and passing it back to a later
 * Start relaunches over the same saved data, which is how the restart tests check what persists.
 * Several tests depend on a fixed order: a wait long enough for the Play button, then
 * Player.TutorialsDone, and only then Play, so that Play leads to the main menu rather than the
 * prologue. The fuel and save tests also call BellariaUtils directly to check its arithmetic and
 * merge rules without the UI.
 */
using System;
using System.Linq;
using System.Reflection;
using FMOD.Studio;
using UnityEngine;
using Xunit;
using Notifications = Android.UnityPlayerNotificationManager;

public class StartTests
{
	/// <summary>
	/// A fresh data directory starts with a full 10/10 tank. The Play button is absent after the
	/// first wait and present after the second, so it appears only some time into the menu.
	/// </summary>
	[Fact]
	public void FirstLaunchCreatesDefaultProgressAndShowsPlay()
	{
		Player.Start();
		string screen = Player.Do("wait 3");
		Assert.Contains("[MenuScene]", screen);
		Assert.Contains("Fuel Text: 10/10", screen);
		Assert.DoesNotContain("Play Button", screen);
		screen = Player.Do("wait 10");
		Assert.Contains("Curtain/Play Button", screen);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Until Player.TutorialsDone runs, Play enters the prologue in the game scene with the
	/// tutorial flag set. After it, the same tap lands on the main menu panel instead.
	/// </summary>
	[Fact]
	public void PlayStartsThePrologueUntilItIsDoneThenOpensTheMainMenu()
	{
		Player.Start();
		Assert.Contains("[GameScene]", Player.Do("wait 12", "tap Play Button", "wait 2"));
		Assert.True(GameInfo.Tutorial);
		Assert.Equal(Enums.Episode.Prologue, GameInfo.CurrentEpisodeData.Code);

		Player.Start();
		Player.Do("wait 12");
		Player.TutorialsDone();
		string screen = Player.Do("tap Play Button", "wait 2");
		Assert.Contains("[MenuScene]", screen);
		Assert.Contains("UI/Bottom Bar/Next Button/Next Text", screen);
		Assert.True(UIManagerMenu.instance.MainMenuPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		string dir = Player.Start();
		Player.Do("wait 3");
		// The shop tutorial flag is set so the Magnet purchase is kept on reload;
		// MergeLoadDataRestoresWhatTheSaveKeeps shows that it is dropped while this flag is false.
		PlayerProgression.ShopTutorialCompleted = true;
		BellariaUtils.SetCredits(1234);
		PlayerProgression.Vehicles[1].Bought = true;
		PlayerProgression.FreakItems.First(i => i.ID == Enums.FreakItem.Magnet).Bought = true;
		PlayerProgression.Episodes[0].Checkpoints[1].Unlocked = true;
		PlayerProgression.GotComment = true;
		// Quitting ends this run, and the relaunch below reopens the same directory and must show
		// each value set above.
		Player.Do("quit");

		Player.Start(dir);
		Assert.Contains("Credits Text: 1234", Player.Do("wait 3"));
		Assert.True(PlayerProgression.Vehicles[1].Bought);
		Assert.True(PlayerProgression.FreakItems.First(i => i.ID == Enums.FreakItem.Magnet).Bought);
		Assert.True(PlayerProgression.Episodes[0].Checkpoints[1].Unlocked);
		Assert.True(PlayerProgression.GotComment);
	}

	[Fact]
	public void SoundOptionsFlipOnBothPanelsAndSurviveARestart()
	{
		string dir = Player.Start();
		Player.Do("wait 12", "tap Option Button");
		Assert.Equal(PLAYBACK_STATE.PLAYING, MusicState());
		Player.Do("tap SFX Button", "tap Music Button");
		Assert.False(GameInfo.SFXEnabled);
		Assert.False(GameInfo.MusicEnabled);
		Assert.Equal("FALSE", PlayerPrefs.GetString("SFX_ENABLED"));
		Assert.Equal("FALSE", PlayerPrefs.GetString("MUSIC_ENABLED"));
		Assert.True(Shown("Curtain/Option Panel/Options Container/SFX Button/SFX Sprite/Disabled"));
		Assert.Equal(PLAYBACK_STATE.STOPPED, MusicState());
		// SFX is turned back on before quitting while music stays off, so the relaunch checks that
		// the two settings persist independently.
		Player.Do("tap SFX Button", "quit");

		Player.Start(dir);
		Player.Do("wait 12");
		Assert.False(GameInfo.MusicEnabled);
		// Music state is read from the menu sound manager's event, so STOPPED shows that the saved
		// setting took effect at launch, not just that the flag was restored.
		Assert.Equal(PLAYBACK_STATE.STOPPED, MusicState());
		Player.TutorialsDone();
		// The run's first main menu shows the settings' notice; back closes it and the day's sign-in panel opens.
		Player.Do("tap Play Button", "wait 3", "key escape", "tap Options Button");
		Assert.False(Shown("UI/Options Panel/Options Container/SFX Button/SFX Sprite/Disabled"));
		Assert.True(Shown("UI/Options Panel/Options Container/Music Button/Music Sprite/Disabled"));
		Player.Do("tap Music Button");
		Assert.True(GameInfo.MusicEnabled);
		Assert.Equal("TRUE", PlayerPrefs.GetString("MUSIC_ENABLED"));
		Assert.False(Shown("UI/Options Panel/Options Container/Music Button/Music Sprite/Disabled"));
		Assert.Equal(PLAYBACK_STATE.PLAYING, MusicState());

		// An SDK that asks for silence at init turns music and sound off.
		VkSDK.Instance.SendMessage("onFinish", "{\"errCode\":100,\"gameSilent\":true}");
		Assert.False(GameInfo.MusicEnabled);
		Assert.False(GameInfo.SFXEnabled);
		Assert.Equal(PLAYBACK_STATE.STOPPED, MusicState());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BackOnTheMainMenuAsksToExitAndExitEndsTheProgram()
	{
		Player.Start();
		Player.Do("wait 12");
		Player.TutorialsDone();
		// The first escapes close the settings' notice and the sign-in panel the day's first main menu opens.
		Player.Do("tap Play Button", "wait 3", "key escape", "key escape");
		// The third escape, with nothing left to close, opens the exit dialog.
		Assert.Contains("UI/Exit Confirmation Dialog/Exit Button", Player.Do("key escape"));
		Player.Do("tap Exit Button");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void FuelRefillsOverTimeAndTheFullTankIsNotified()
	{
		Player.Start();
		Player.Do("wait 3");
		BellariaUtils.UseFuel(3); // a race's cost
		// The game reads the clock, which `wait` can't move: the last refill moves back instead.
		PlayerProgression.LastRefuel -= TimeSpan.FromSeconds(301);
		// Moving the refill time back 301 seconds covers one five-minute unit, so fuel goes from 7
		// to 8. The notification list is cleared after that wait, so the check after quit sees
		// only what quitting schedules: two more units of 300 seconds each, a delay near 600.
		Assert.Contains("Fuel Text: 8/10", Player.Do("wait 1"));
		Notifications.Scheduled.Clear();
		Player.Do("quit");
		Assert.Contains(Notifications.Scheduled, n => n.id == 200 && n.delay > 590 && n.delay < 610);
	}

	[Fact]
	public void InitGameStartsFromBaseDataAndLoadsASaveOnlyOnceStamped()
	{
		string dir = Player.Start();
		Player.Do("wait 3");
		Assert.Equal(1, PlayerProgression.Level);
		Assert.Equal(10, PlayerProgression.Fuel);
		Assert.Equal(10, PlayerProgression.MaxFuel);
		Assert.IsType<FreakData.HillbillyCar>(PlayerProgression.Vehicles.Single(v => v.Bought));
		// Exactly one checkpoint across all episodes is unlocked, and it is the same object as the
		// first episode's first checkpoint.
		Assert.Same(PlayerProgression.Episodes[0].Checkpoints[0], PlayerProgression.Episodes.SelectMany(e => e.Checkpoints).Single(c => c.Unlocked));
		Assert.Equal(Enums.FreakItem.Boost, PlayerProgression.FreakItems.Single(i => i.Bought).ID);
		// The base data's packs, then the event packs of the SDK's settings answer.
		Assert.Equal(new[] { 1002, 1003, 2001, 2002 }, PlayerProgression.GiftPacks.Keys);

		PlayerProgression.Credits = 500;
		BellariaUtils.SavePlayerData();
		PlayerPrefs.DeleteKey("SERIALIZATION"); // a save from before the stamp is ignored once
		Player.Start(dir);
		Player.Do("wait 3");
		// The first relaunch after the key is removed starts from base data with 0 credits. The
		// second relaunch sees 500, so the ignored save was not erased by the first.
		Assert.Equal(0, PlayerProgression.Credits);
		Player.Start(dir);
		Player.Do("wait 3");
		Assert.Equal(500, PlayerProgression.Credits);
	}

	[Fact]
	public void MergeLoadDataRestoresWhatTheSaveKeeps()
	{
		Player.Start();
		Player.Do("wait 3");
		PlayerProgression.ShopTutorialCompleted = PlayerProgression.CharacterTutorialCompleted = true;
		PlayerProgression.Level = 4;
		PlayerProgression.PremiumCredits = 56;
		PlayerProgression.Vehicles[2].Bought = true;
		PlayerProgression.Vehicles[2].TopSpeedUpgrades = 3;
		PlayerProgression.Characters[1].SetBought(true);
		PlayerProgression.Characters[1].CurrentLevel = 2;
		PlayerProgression.FreakItems.First(i => i.ID == Enums.FreakItem.Magnet).Bought = true;
		CheckpointData cp = PlayerProgression.Episodes[0].Checkpoints[1];
		cp.Unlocked = true;
		cp.BestTime = 61.5f;
		cp.Objectives[0].Done = cp.Objectives[2].Done = true;
		PlayerProgression.Episodes[1].Available = true;
		PlayerProgression.Episodes[1].EndlessScore = 800f;
		PlayerProgression.GiftPacks[1002].reclaimed = 1;
		BellariaUtils.SavePlayerData();

		// The save is read back and merged within the same run, so these asserts check the merge
		// of the saved data alone.
		BaseData d = BellariaUtils.MergeLoadData(BellariaUtils.LoadPlayerData());
		Assert.Equal(4, d.Level);
		Assert.Equal(56, d.PremiumCredits);
		Assert.Equal(3, d.Vehicles[2].TopSpeedUpgrades);
		Assert.True(d.Vehicles[2].Bought);
		Assert.Equal(2, d.Characters[1].CurrentLevel);
		Assert.True(d.FreakItems.First(i => i.ID == Enums.FreakItem.Magnet).Bought);
		CheckpointData back = d.Episodes[0].Checkpoints[1];
		Assert.True(back.Unlocked);
		Assert.Equal(61.5f, back.BestTime);
		// Objectives 0 and 2 were marked done and 1 was not, giving true, false, true.
		Assert.Equal(new[] { true, false, true }, back.Objectives.Select(o => o.Done));
		// BossBeaten is never set in this test, yet the merge is expected to report it for the
		// first episode.
		Assert.True(d.Episodes[0].BossBeaten);
		Assert.Equal(800f, d.Episodes[1].EndlessScore);
		Assert.Equal(1, d.GiftPacks[1002].reclaimed);

		// Before the shop tutorial only Boost comes back of the freak items.
		PlayerProgression.ShopTutorialCompleted = false;
		BellariaUtils.SavePlayerData();
		Assert.False(BellariaUtils.MergeLoadData(BellariaUtils.LoadPlayerData()).FreakItems.First(i => i.ID == Enums.FreakItem.Magnet).Bought);
	}

	[Fact]
	public void InitFuelAddsAUnitPerFiveMinutesUpToMaxFuel()
	{
		Player.Start();
		Player.Do("wait 3");
		// Fuel 3 with the last refill 14.5 minutes ago gains two whole five-minute units. That
		// makes fuel 5 and moves the refill time forward 10 minutes, keeping the 4.5-minute
		// remainder. Five more units reach 10 at start plus 35 minutes, which is 20.5 minutes
		// (1230 seconds) from now, and the next unit is 30 seconds away. The ranges allow for time
		// passing during the test.
		DateTime start = DateTime.Now.AddMinutes(-14.5);
		PlayerProgression.Fuel = 3;
		PlayerProgression.LastRefuel = start;
		Notifications.Scheduled.Clear();
		BellariaUtils.InitFuel();
		Assert.Equal(5, PlayerProgression.Fuel);
		Assert.Equal(start.AddMinutes(10), PlayerProgression.LastRefuel);
		Assert.Equal(start.AddMinutes(35), GameInfo.TimeForFullTank);
		Assert.InRange(BellariaUtils.UpdateFuelTimer().TotalSeconds, 25, 30);
		Assert.InRange(Notifications.Scheduled.Single(n => n.id == 200).delay, 1225, 1230);

		// An hour covers twelve units, more than the five still missing, so fuel stops at MaxFuel
		// and the timer reads zero.
		PlayerProgression.LastRefuel = DateTime.Now.AddHours(-1);
		BellariaUtils.InitFuel();
		Assert.Equal(10, PlayerProgression.Fuel);
		Assert.Equal(TimeSpan.Zero, BellariaUtils.UpdateFuelTimer());

		// With unlimited fuel, InitFuel leaves the count unchanged even though the last refill is
		// an hour old.
		PlayerProgression.UnlimitedFuel = true;
		PlayerProgression.Fuel = 3;
		BellariaUtils.InitFuel();
		Assert.Equal(3, PlayerProgression.Fuel);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so a path to an inactive or missing object
	/// makes this throw rather than return false.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find(path).GetComponent<SpriteRenderer>().enabled; }

	/// <summary>
	/// Reads the playback state of the menu sound manager's private music event instance through
	/// reflection. If that field is renamed, GetField returns null and the call throws.
	/// </summary>
	static PLAYBACK_STATE MusicState()
	{
		PLAYBACK_STATE state;
		((EventInstance)typeof(MenuSoundManager).GetField("music", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MenuSoundManager.instance)).getPlaybackState(out state);
		return state;
	}
}
