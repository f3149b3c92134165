/*
 * Drives the game through a scripted Player, which starts a run in a save directory, sends taps,
 * key presses and waits, and returns a text dump of the active screen that the asserts search by
 * object path. Most tests reach the main menu and then check the settings notice, sign-in, event
 * packs, achievements, sharing, the options pages and the chain of menu tutorials. Several of them
 * quit and restart on the same save directory to confirm what was persisted. The rule tests at the
 * end build achievements, gift packs, events and the backend directly, and reach the private
 * backend checks through reflection. Each menu-driving test ends by asserting that Engine.Errors
 * is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Parse;
using UnityEngine;
using Xunit;

public class MenuProgressTests
{
	// A player past the prologue and the menu tutorials on the main menu; a run's first main menu shows the settings' notice, then the day's sign-in.
	static string MainMenu(string dir = null)
	{
		// A null directory gives a fresh save; the directory returned by an earlier Start reopens
		// that save.
		Player.Start(dir);
		Player.Do("wait 12");
		Player.TutorialsDone();
		// Returns the dump taken 3 seconds after Play, which in a fresh run holds the settings
		// notice.
		return Player.Do("tap Play Button", "wait 3");
	}

	[Fact]
	public void TheSettingsAnswerBringsTheEventPacksAndANoticeShownOnce()
	{
		// A region whose calendar counts other years reads the server's dates as sent.
		CultureInfo region = CultureInfo.CurrentCulture;
		// Thai culture has a non-Gregorian default calendar, so a date read through it would come
		// out with a different year; the finally below restores the culture even if reaching the
		// menu throws, so later tests are not affected.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		string screen;
		try { screen = MainMenu(); } finally { CultureInfo.CurrentCulture = region; }
		// The end time is compared against a Gregorian DateTime, so any shift caused by the Thai
		// calendar fails here.
		Assert.Equal(new DateTime(2066, 2, 2), GameInfo.getGiftPack(2001).endTime);
		// The two event packs carry different claim counts, 4 and 5.
		Assert.Equal(4, GameInfo.getGiftPack(2001).maxReclaim);
		Assert.Equal(5, GameInfo.getGiftPack(2002).maxReclaim);
		Assert.Contains("UI/Notice Dialog/Title: Notice", screen);
		// The notice text is held exactly as received, newline between its two sentences included.
		Assert.Equal("Two race events are open.\nFinish levels and win three stars to claim their gifts.", DataConnectHandler.Instance.content);

		// Closing the notice hands over to the day's sign-in panel.
		screen = Player.Do("tap UI/Notice Dialog/Close Button");
		Assert.DoesNotContain("Notice Dialog", screen);
		Assert.Contains("UI/Signin Panel/Sign Button", screen);
		// Escape closes the sign-in panel; the events panel is then opened and closed to check
		// that coming back to the menu does not show the notice a second time.
		screen = Player.Do("key escape", "tap Events_button", "key escape");
		Assert.True(UIManagerMenu.instance.MainMenuPanel.activeSelf);
		Assert.DoesNotContain("Notice Dialog", screen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACompletedAchievementTierIsNotifiedAndClaimedOnceForItsGems()
	{
		string dir = Player.Start();
		Player.Do("wait 12");
		Player.TutorialsDone();
		GameInfo.NaivePack = true; // back from the prologue: its pack counts a character
		string screen = Player.Do("tap Play Button", "wait 1");
		// The pack counts a character, so the first main menu already shows the achievement
		// notification.
		Assert.Contains("UI/Notification Box/Header: UI.Achievement", screen);
		// The flag is still true while the notification is unclaimed; after the claim and a
		// restart it reads false, as the end of this test checks.
		Assert.True(LevelNotification.needShrinking);

		screen = Player.Do("tap Stats Button");
		Assert.Contains("Achievement Item/Title: Achievement.CharacterCount", screen);
		// 1/1 is one character owned against the first tier's threshold of one.
		Assert.Contains("Achievement Item/Progression/Progress Text: 1/1", screen);
		int gems = PlayerProgression.PremiumCredits;
		screen = Player.Do("tap Reclaim Button");
		// The first CharacterCount tier pays 5 gems.
		Assert.Equal(gems + 5, PlayerProgression.PremiumCredits);
		Assert.Equal(1, PlayerProgression.Reclaims.Single(r => r.AchievementType == Enums.Achievement.CharacterCount).Level);
		// After the claim the progress is measured against the next tier's threshold of 2.
		Assert.Contains("Achievement Item/Progression/Progress Text: 1/2", screen);
		// With nothing left to claim the Reclaim Button is inactive, so the tap reports no active
		// object and the gem total below is unchanged.
		Assert.Contains("no active object Reclaim Button", Player.Do("tap Reclaim Button"));
		Assert.Equal(gems + 5, PlayerProgression.PremiumCredits);
		Player.Do("tap UI/Stats Panel/Close Button", "quit");

		// Restart on the same save: the claim and the seen notification must both have been saved.
		Player.Start(dir);
		Player.Do("wait 3");
		Assert.False(LevelNotification.needShrinking);
		// LevelsReclaimed is read back from the saved reclaim list when achievements are rebuilt.
		Assert.Equal(1, AchievementManager.Achievements.Single(a => a.AchievementType == Enums.Achievement.CharacterCount).LevelsReclaimed);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GiftPacksAreBoughtOnceAndEventStepsPayOnce()
	{
		string dir = Player.Start();
		Player.Do("wait 3");
		Stats stats = PlayerProgression.Stats;
		stats.LevelComplete = 16;
		stats.ThreeStar = 3;
		// The edited Stats is assigned back before quitting, so the new counts are in the save the
		// next run loads.
		PlayerProgression.Stats = stats;
		PlayerProgression.PremiumCredits = 1000;
		Player.Do("quit");

		// Reopens that save, so the event checks see 16 completed levels, 3 three-star levels and
		// 1000 gems.
		MainMenu(dir);
		// The two escapes close the notice and then the sign-in panel.
		string screen = Player.Do("key escape", "key escape");
		// The badge drops from 2 to 1 once the level-complete step is claimed, as the end of this
		// test checks.
		Assert.Contains("Events_BUTTON/Amount Text: 2", screen);
		// The Panda Pack costs exactly the 1000 gems set above, so buying it leaves 0.
		Assert.Contains("UI/Event Panel/Contents/Panda Pack/text_buy: 1000", Player.Do("tap Events_button"));
		screen = Player.Do("tap Panda Pack");
		Assert.Equal(0, PlayerProgression.PremiumCredits);
		// The pack grants vehicle index 6 and character index 1.
		Assert.True(PlayerProgression.Vehicles[6].Bought && PlayerProgression.Characters[1].Bought);
		Assert.True(GameInfo.getGiftPack(1002).bought);
		Assert.Contains("Panda Pack/text_bought: BOUGHT", screen);

		screen = Player.Do("tap Tab 2001");
		// 16 completed levels against a first step of 15, so that step can be claimed.
		Assert.Contains("Level Complete Event/text_requirement: 进度 16  /  15", screen);
		int credits = PlayerProgression.Credits;
		screen = Player.Do("tap Level Complete Event");
		// The step pays 10 gems on top of the 0 left after the pack, 10000 coins and the helmet.
		Assert.Equal(10, PlayerProgression.PremiumCredits);
		Assert.Equal(credits + 10000, PlayerProgression.Credits);
		Assert.True(GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Bought);
		Assert.Equal(1, GameInfo.getGiftPack(2001).reclaimed);
		// The next step needs 20 levels, which 16 does not reach, so the button shows NotComplete
		// and the second tap changes no claim count.
		Assert.Contains("Level Complete Event/text_requirement: 进度 16  /  20", screen);
		Assert.Contains("Level Complete Event/text_buy: Event.NotComplete", screen);
		Player.Do("tap Level Complete Event");
		Assert.Equal(1, GameInfo.getGiftPack(2001).reclaimed);
		Assert.Contains("Events_BUTTON/Amount Text: 1", Player.Do("key escape"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithEveryPackOverTheEventsPanelOpensOnNoPageAndCloses()
	{
		MainMenu();
		// Ending every pack a day ago leaves the events panel without a single open page.
		foreach (GiftPack pack in PlayerProgression.GiftPacks.Values) pack.endTime = DateTime.Now.AddDays(-1);
		string screen = Player.Do("key escape", "key escape", "tap Events_button", "wait 0.5");
		Assert.True(UIManagerMenu.instance.EventPanel.activeSelf);
		Assert.DoesNotContain("UI/Event Panel/Contents/", screen);
		// With no pages there is no Next Tab Button to press.
		Assert.Contains("no active object Next Tab Button", Player.Do("tap Next Tab Button"));
		Player.Do("key escape");
		// Escape still returns to the main menu from the empty panel.
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSigninButtonOpensThePanelAndItsAdRewardMeetsNoAd()
	{
		MainMenu();
		// The escapes close the notice and sign-in panel of the first main menu, so the Signin
		// Button is tapped from the bare menu.
		Player.Do("key escape", "key escape");
		Assert.Contains("UI/Signin Panel/Sign Button", Player.Do("tap Signin Button"));
		Assert.False(UIManagerMenu.instance.MainMenuPanel.activeSelf);
		int credits = PlayerProgression.Credits, day = PlayerProgression.CurrentSigninDay;
		// The day's ad reward is asked of the bridge, which has no ad: nothing is granted.
		Player.Do("tap Signin Ad Button", "wait 1");
		Assert.Equal(credits, PlayerProgression.Credits);
		Assert.False(UIManagerMenu.instance.RewardDialog.activeSelf);
		Assert.False(UIManagerMenu.instance.NoADDialog.activeSelf);
		// Once the day's ad reward is spent, the button only says there is no ad.
		PlayerProgression.NextShareRewardRefreshTime = DateTime.Now.AddHours(1);
		Assert.Contains("UI/No Ad Dialog", Player.Do("tap Signin Ad Button"));
		// Neither ad path moves the sign-in day.
		Assert.Equal(day, PlayerProgression.CurrentSigninDay);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SharingFailsAtTheBridgeGrantsNothingAndTheDialogCloses()
	{
		MainMenu();
		Player.Do("key escape", "key escape", "tap Share Button");
		Assert.True(UIManagerMenu.instance.MenuShareDialog.activeSelf);
		int gems = PlayerProgression.PremiumCredits;
		// Both share targets go through the bridge, which fails here, so no gems are paid and
		// ShareFinished stays false.
		Player.Do("tap Friend Share Button", "tap WeiXin Share Button", "wait 1");
		Assert.Equal(gems, PlayerProgression.PremiumCredits);
		Assert.False(PlayerProgression.ShareFinished);
		Player.Do("tap UI/Menu Share Dialog/Close Button");
		Assert.False(UIManagerMenu.instance.MenuShareDialog.activeSelf);
		// Closing the dialog leaves the menu's share button shown, since no share finished.
		Assert.True(UIManagerMenu.instance.menuShareButton.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PrivacyAndTeamOpenTheirPagesAndTheServiceButtonsDoNothing()
	{
		MainMenu();
		Player.Do("key escape", "key escape", "tap Options Button", "tap Privacy Button");
		// Application.OpenedURLs records each page the game asks to open; Last is the most recent
		// one.
		Assert.Equal("http://studio.example/privacypolicy.html", Application.OpenedURLs.Last());
		Player.Do("tap Team Button");
		Assert.Equal("http://studio.example/credits.html", Application.OpenedURLs.Last());
		// The count taken here lets the test prove the remaining buttons open no page.
		int opened = Application.OpenedURLs.Count;
		string screen = Player.Do("tap More Games Button", "tap Serve Button", "tap Google Play Button", "tap Game Center Button");
		Assert.Equal(opened, Application.OpenedURLs.Count);
		// The Google Play button's label still shows the untranslated Facebook.Login key.
		Assert.Contains("UI/Options Panel/Google Play Button/Label: Facebook.Login", screen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterThePrologueTheMenuTutorialsRunOnceInTurnAndSaveTheirEnd()
	{
		string dir = Player.Start();
		Player.Do("wait 12");
		PlayerProgression.TutorialCompleted = GameInfo.NaivePack = true; // back from the prologue
		// The character tutorial comes first, on its step 1 hint.
		Assert.Contains("CharacterTutorial(Clone)/Step 1/Hint: TAP CHARACTERS", Player.Do("tap Play Button", "wait 2"));
		Assert.Contains("CharacterTutorial(Clone)/Step 2/", Player.Do("tap Characters Button"));
		// The first driver is bought for nothing and levelled up once for free.
		Assert.Contains("CharacterTutorial(Clone)/Step 3/", Player.Do("tap Character Info/Choose Button"));
		Assert.Contains("CharacterTutorial(Clone)/Step 4/", Player.Do("tap Upgrade Credits Button"));
		// Level 2 is the one free level-up from level 1.
		Assert.Equal(2, PlayerProgression.Characters[0].CurrentLevel);
		string screen = Player.Do("tap UI/Character Panel/Close Button");
		// Closing the panel finishes the character tutorial and removes its clone.
		Assert.True(PlayerProgression.CharacterTutorialCompleted);
		Assert.Null(GameObject.Find("CharacterTutorial(Clone)"));

		// The achievement tutorial starts at once on the screen that closing returns.
		Assert.Contains("AchievementTutorial(Clone)/Step 1/Hint: TAP STATS", screen);
		Assert.Contains("AchievementTutorial(Clone)/Step 2/", Player.Do("tap Stats Button"));
		Assert.Contains("AchievementTutorial(Clone)/Step 3/", Player.Do("tap Reclaim Button"));
		screen = Player.Do("tap UI/Stats Panel/Close Button");
		Assert.True(PlayerProgression.AchievementTutorialCompleted);
		// The shop tutorial follows; quitting at its step 2 leaves it unfinished.
		Assert.Contains("ShopTutorial(Clone)/Step 1/Hint: TAP GARAGE", screen);
		Assert.Contains("ShopTutorial(Clone)/Step 2/", Player.Do("tap Garage Button"));
		Player.Do("quit");

		// After a restart the two finished tutorials stay finished and the shop tutorial starts
		// again from step 1.
		Player.Start(dir);
		Player.Do("wait 12");
		Assert.True(PlayerProgression.CharacterTutorialCompleted && PlayerProgression.AchievementTutorialCompleted);
		Assert.Contains("ShopTutorial(Clone)/Step 1/", Player.Do("tap Play Button", "wait 2"));
		Assert.Empty(Engine.Errors);
	}

	// ---- rules ----

	[Fact]
	public void AchievementTiersCountMetThresholdsResumeAtTheFirstUnmetAndKeepTheirClaims()
	{
		// One FrontFlip claim saved at level 1, which the new achievement reads back as
		// LevelsReclaimed.
		PlayerProgression.Reclaims = new List<Reclaim> { new Reclaim { AchievementType = Enums.Achievement.FrontFlip, Level = 1 } };
		// 60 flips meet two tier thresholds but not the third, which needs 150.
		FrontFlip flips = new FrontFlip(new Stats { FrontFlips = 60 }, AchievementManager.FrontFlipSpecs.Prizes, AchievementManager.FrontFlipSpecs.Requirements);
		Assert.Equal(2, flips.LevelsCompleted);
		Assert.Equal(1, flips.LevelsReclaimed);
		Assert.False(flips.IsDone);
		// 149 is one short of the last threshold and 150 meets it; IsCompleted updates the counts
		// the object holds, lifting LevelsCompleted to 3 and making it done.
		Assert.False(flips.IsCompleted(new Stats { FrontFlips = 149 }));
		Assert.True(flips.IsCompleted(new Stats { FrontFlips = 150 }));
		Assert.Equal(3, flips.LevelsCompleted);
		Assert.True(flips.IsDone);
	}

	[Fact]
	public void GiftPacksOpenOnlyInsideTheirPeriodAndWindowAndSellOutAtTheirClaimCount()
	{
		DateTime now = DateTime.Now;
		// NoCycle packs check only the period: open from a day before now to a day after.
		Assert.True(new GiftPack(1, now.AddDays(-1), now.AddDays(1), GiftPack.cycleType.NoCycle, now, now).checkEnable());
		Assert.False(new GiftPack(1, now.AddDays(-2), now.AddDays(-1), GiftPack.cycleType.NoCycle, now, now).checkEnable());
		Assert.False(new GiftPack(1, now.AddDays(1), now.AddDays(2), GiftPack.cycleType.NoCycle, now, now).checkEnable());
		DateTime day = now.Date;
		// DayCycle packs also need the time of day inside the window: midnight to 86399 seconds
		// later covers the whole day, midnight to one second later does not cover now.
		Assert.True(new GiftPack(1, day.AddDays(-3), day.AddDays(3), GiftPack.cycleType.DayCycle, day, day.AddSeconds(86399)).checkEnable());
		Assert.False(new GiftPack(1, day.AddDays(-3), day.AddDays(3), GiftPack.cycleType.DayCycle, day, day.AddSeconds(1)).checkEnable());

		// Pack 2001 allows 4 claims and starts with 3 made.
		GiftPack pack = new GiftPack(2001, now.AddDays(-1), now.AddDays(1), GiftPack.cycleType.NoCycle, now, now, 4, 3);
		Assert.False(pack.bought);
		// Setting bought to false leaves the 3 claims alone; one more claim reaches the maximum of
		// 4 and bought reads true.
		pack.bought = false;
		Assert.Equal(3, pack.reclaimed);
		pack.reclaimed++;
		Assert.True(pack.bought);
		// For pack 1002, built without a claim count, setting bought records one claim.
		pack = new GiftPack(1002, now, now, GiftPack.cycleType.NoCycle, now, now);
		pack.bought = true;
		Assert.Equal(1, pack.reclaimed);
	}

	[Fact]
	public void EventStepsCountReachedThresholdsAndPayTheNextUnclaimedOne()
	{
		Player.Start();
		Player.Do("wait 3");
		baseEvent stars = AchievementManager.events.Single(e => e.eventType == Enums.Event.LevelThreeStar);
		// checkUp(count, claimed) returns the reached steps not yet claimed: 6 stars reach two
		// steps, none claimed, so 2 and claimable; with both claimed it is 0 and not claimable; 99
		// stars with 5 claimed is 0 and done.
		Assert.Equal(2, stars.checkUp(6, 0));
		Assert.True(stars.canClaim);
		Assert.Equal(0, stars.checkUp(6, 2));
		Assert.False(stars.canClaim || stars.IsDone);
		Assert.Equal(0, stars.checkUp(99, 5));
		Assert.True(stars.IsDone);

		// One step claimed, so the second step is the next to pay.
		stars.checkUp(6, 1);
		int gems = PlayerProgression.PremiumCredits, credits = PlayerProgression.Credits, boosts = GameInfo.GetFreakItem(Enums.FreakItem.Boost).Count;
		stars.reClaimRewarads();
		// That second step pays 8 gems, 8000 coins and 2 boosts.
		Assert.Equal(gems + 8, PlayerProgression.PremiumCredits);
		Assert.Equal(credits + 8000, PlayerProgression.Credits);
		Assert.Equal(boosts + 2, GameInfo.GetFreakItem(Enums.FreakItem.Boost).Count);
		// That step pays no helmet.
		Assert.False(GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Bought);
	}

	[Fact]
	public void BackendKeepsOnlyBetterEntriesAndSortsFastestTimesAndHighestScoresFirst()
	{
		Player.Start();
		Player.Do("wait 3");
		Backend backend = new GameObject("Backend").AddComponent<Backend>();
		// A new Backend with an empty GameData row, so every key starts unset.
		backend.player.gameData = new ParseObject("GameData");
		// The update checks are private and return whether the stored entry changed.
		MethodInfo level = typeof(Backend).GetMethod("CheckUpdateLevelEntry", BindingFlags.Instance | BindingFlags.NonPublic);
		MethodInfo endless = typeof(Backend).GetMethod("CheckUpdateEndlessEntry", BindingFlags.Instance | BindingFlags.NonPublic);
		CheckpointData cp = PlayerProgression.Episodes[0].Checkpoints[1];
		cp.BestTime = 0f;
		// A best time of 0 means no time yet, so nothing is stored.
		Assert.False((bool)level.Invoke(backend, new object[] { 1, 2 }));
		cp.BestTime = 42.5f;
		// 42.5 is stored under e1_c2, episode 1 checkpoint 2.
		Assert.True((bool)level.Invoke(backend, new object[] { 1, 2 }));
		Assert.Equal(42.5f, backend.player.gameData.Get<float>("e1_c2"));
		cp.BestTime = 42.4995f;
		// 42.4995 counts as no gain over the stored 42.5, so nothing changes.
		Assert.False((bool)level.Invoke(backend, new object[] { 1, 2 }));
		PlayerProgression.Episodes[0].EndlessScore = 300;
		// A score of 300 is stored once; the same score again is not stored.
		Assert.True((bool)endless.Invoke(backend, new object[] { 1 }));
		Assert.False((bool)endless.Invoke(backend, new object[] { 1 }));

		Backend.User fast = new Backend.User { name = "fast", gameData = new ParseObject("GameData") };
		fast.gameData["e1_c2"] = 30f;
		fast.gameData["e1_endless"] = 100f;
		Backend.User slow = new Backend.User { name = "slow", gameData = new ParseObject("GameData") };
		slow.gameData["e1_c2"] = 50f;
		slow.gameData["e1_endless"] = 900f;
		// The user without gameData sits between the two with data.
		backend.friends.AddRange(new[] { slow, new Backend.User { name = "none" }, fast });
		// Times merge the player's own 42.5 with the friends' and sort fastest first; the user
		// without data gives no time.
		Assert.Equal(new[] { 30f, 42.5f, 50f }, backend.GetTopTimes(1, 2).Select(t => t.time));
		// Scores sort highest first: slow's 900, then the player's 300 from a user with no name
		// set, then fast's 100; the user without data is left out.
		Assert.Equal(new[] { "slow", null, "fast" }, backend.GetTopEndlessScores(1).Select(s => s.user.name));
	}
}
