/*
 * Plays the menu's shop flows: moving between menu, map, garage and tuning, buying cars, upgrades,
 * characters and freak items, paying missing coins with gems, the out-of-order shop, the fuel
 * dialog, and starting checkpoint, boss, endless and daily races. MainMenu sets the tutorial
 * flags, turns off the notice and sign-in pop-ups and sets the wallet before tapping Play, so each
 * test starts on a bare main menu with known coins and gems. Screen dumps from Player.Do are
 * searched by object path, and a restart on the returned save directory checks what was persisted.
 * The last two tests call Shop and the vehicle list directly, with no menu running.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Notifications = Android.UnityPlayerNotificationManager;

public class MenuShopTests
{
	// The main menu on a save whose prologue and menu tutorials are done, with the day's pop-ups already seen.
	static string MainMenu(int coins = 0, int gems = 0, string dir = null)
	{
		dir = Player.Start(dir);
		Player.Do("wait 12");
		Player.TutorialsDone();
		// Both pop-ups are off before Play, so the first main menu opens bare.
		GameInfo.ShowNotice = GameInfo.ShowSignin = false;
		PlayerProgression.Credits = coins;
		PlayerProgression.PremiumCredits = gems;
		Player.Do("tap Play Button", "wait 3");
		// Each caller fails right here if the menu was not reached.
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		return dir;
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so this reports whether the path is present and
	/// active.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }

	[Fact]
	public void NextBackGarageAndPreviousMoveBetweenMenuMapGarageAndTuning()
	{
		MainMenu();
		Player.Do("tap Next Button", "wait 2.5");
		Assert.Equal(Enums.Window.EpisodeSelector, GameInfo.CurrentWindow);
		Assert.True(Active("UI/Episode Panel/Map Holder/Episode 1/Checkpoint 1"));
		Assert.False(UIManagerMenu.instance.MainMenuPanel.activeSelf);
		Assert.False(MenuEvents.instance.BackButtonDisabled);

		Player.Do("tap Tuning Button", "wait 2.5");
		Assert.Equal(Enums.Window.Tuning, GameInfo.CurrentWindow);
		// In tuning the car prefab is parented under the tuning panel.
		Assert.Same(UIManagerMenu.instance.TuningPanel.transform, GameInfo.CarPrefab.transform.parent);
		// Previous from tuning leads to the garage and records tuning as the previous window.
		Player.Do("tap Previous Button");
		Assert.Equal(Enums.Window.Garage, GameInfo.CurrentWindow);
		Assert.Equal(Enums.Window.Tuning, GameInfo.PreviousWindow);
		Assert.True(UIManagerMenu.instance.GaragePanel.activeSelf);
		// Escape from the garage goes straight to the main menu.
		Player.Do("key escape");
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		Assert.False(UIManagerMenu.instance.GaragePanel.activeSelf);

		// Escape from the map also returns to the main menu and hides the episode panel.
		Player.Do("tap Next Button", "wait 2.5", "key escape", "wait 2.5");
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		Assert.False(UIManagerMenu.instance.EpisodePanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABoughtCarIsChosenAndStillOwnedAfterARestart()
	{
		string dir = MainMenu(gems: 400);
		// The first tap selects the car, the second tap a second later tries to buy it.
		Player.Do("tap Garage Button", "tap Car 3", "wait 1", "tap Car 3");
		// 600 gems: not enough, so the shop opens on its Out Of Order state.
		Assert.Contains("UI/Shop Panel/Credit Scroll/Out Of Order/Text: OUT OF ORDER", Player.Do("screen"));
		Assert.False(PlayerProgression.Vehicles[2].Bought);
		// Car 2 costs 300 gems, leaving 100 of the 400.
		Player.Do("key escape", "tap Car 2", "wait 1", "tap Car 2");
		Assert.True(PlayerProgression.Vehicles[1].Bought);
		Assert.Equal(100, PlayerProgression.PremiumCredits);
		// Once bought, the car has no price tag.
		Assert.DoesNotContain("Car 2/Price Tag", Player.Do("wait 1"));

		// Tapping an owned car opens tuning with it as the current and last active vehicle.
		Player.Do("tap Car 2");
		Assert.Equal(Enums.Window.Tuning, GameInfo.CurrentWindow);
		Assert.Equal(1, PlayerProgression.LastActiveVehicle);
		Assert.Same(PlayerProgression.Vehicles[1], GameInfo.CurrentVehicle);
		Player.Do("quit");

		// Restart: ownership and the chosen car both come back from the save.
		Player.Start(dir);
		Player.Do("wait 3");
		Assert.True(PlayerProgression.Vehicles[1].Bought);
		Assert.Same(PlayerProgression.Vehicles[1], GameInfo.CurrentVehicle);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpgradesCostThePriceOfTheirLevelAndMoveTheLevelAndStats()
	{
		MainMenu(coins: 20000);
		Player.Do("tap Garage Button", "tap Next Button");
		Assert.Equal(Enums.Window.Tuning, GameInfo.CurrentWindow);
		// The first top speed level costs 5000, leaving 15000, and the next one costs 7500.
		Assert.Contains("Top Speed Upgrade/Price Tag/Price Text: 5000", Player.Do("screen"));
		Vector3 bar = GameObject.Find("UI/Tuning Panel/show_car_settings/Speed/upgrade_slider").transform.localScale;
		string screen = Player.Do("tap Top Speed Upgrade");
		Assert.Equal(2, GameInfo.CurrentVehicle.TopSpeedUpgrades);
		Assert.Equal(15000, PlayerProgression.Credits);
		Assert.Contains("Top Speed Upgrade/Price Tag/Price Text: 7500", screen);
		GameObject level = GameObject.Find("UI/Tuning Panel/Tab Container/Tab 1 Content/Top Speed Upgrade/Level Indicator");
		// Level 2 shows the indicator sprite at index 1.
		Assert.Same(level.GetComponent<LevelBar>().LevelSprites[1], level.GetComponent<SpriteRenderer>().sprite);
		Assert.True(GameObject.Find("UI/Tuning Panel/show_car_settings/Speed/upgrade_slider").transform.localScale.x > bar.x);

		// The last level: the item is disabled and a fully upgraded car counts.
		GameInfo.CurrentVehicle.TopSpeedUpgrades = GameInfo.CurrentVehicle.SpinUpgrades = GameInfo.CurrentVehicle.TireUpgrades = 7;
		GameInfo.CurrentVehicle.SuspensionUpgrades = 6;
		UIManagerMenu.instance.UpdateStats();
		// The last suspension level takes all 20 gems, leaving 0.
		PlayerProgression.PremiumCredits = 20;
		Player.Do("tap Suspension Upgrade");
		Assert.True(GameInfo.CurrentVehicle.MaxUpgrade);
		Assert.Equal(0, PlayerProgression.PremiumCredits);
		// The MaxUpgrade stat counts one fully upgraded car.
		Assert.Equal(1, PlayerProgression.Stats.MaxUpgrade);
		// The maxed item's collider is turned off, so it takes no more taps.
		Assert.False(GameObject.Find("UI/Tuning Panel/Tab Container/Tab 1 Content/Suspension Upgrade").GetComponent<BoxCollider2D>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CharactersAreBoughtLevelledAndChosenAndClosingRestoresTheChoice()
	{
		MainMenu(coins: 1000, gems: 700);
		Player.Do("tap Characters Button", "wait 1");
		Assert.Equal(Enums.Window.Characters, GameInfo.CurrentWindow);
		// The first character is free to take and its first level-up costs nothing.
		Player.Do("tap Choose Button", "tap Upgrade Credits Button");
		Assert.True(PlayerProgression.Characters[0].Bought);
		Assert.Equal(2, PlayerProgression.Characters[0].CurrentLevel);
		// The coins stay at 1000.
		Assert.Equal(1000, PlayerProgression.Credits);

		string screen = Player.Do("tap Next Character Button", "wait 1");
		Assert.Same(PlayerProgression.Characters[1], GameInfo.CurrentCharacter);
		// Character 2 costs 300 gems: 700 becomes 400.
		Assert.Contains("Choose Button/Not Bought/button_text: 300", screen);
		Player.Do("tap Choose Button");
		Assert.True(PlayerProgression.Characters[1].Bought);
		Assert.Equal(400, PlayerProgression.PremiumCredits);
		// The gem upgrade takes it straight to its max level for 300 gems, 400 to 100, and counts
		// one character at max level.
		Player.Do("tap Upgrade Gems Button");
		Assert.Equal(PlayerProgression.Characters[1].MaxLevel, PlayerProgression.Characters[1].CurrentLevel);
		Assert.Equal(100, PlayerProgression.PremiumCredits);
		Assert.Equal(1, PlayerProgression.Stats.MaxLevelCount);

		// Closing without choosing keeps the character chosen before.
		Player.Do("tap UI/Character Panel/Close Button");
		Assert.Same(PlayerProgression.Characters[0], GameInfo.CurrentCharacter);
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		// Choosing character 2 this time keeps it and saves it as the last active character.
		Player.Do("tap Characters Button", "wait 1", "tap Next Character Button", "wait 1", "tap Choose Button");
		Assert.Same(PlayerProgression.Characters[1], GameInfo.CurrentCharacter);
		Assert.Equal(1, PlayerProgression.LastActiveCharacter);
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FreakItemsAreBoughtOnceOrAddedUpToTheirMaximum()
	{
		// 45 gems for the helmet and one boost, which leave 15.
		MainMenu(gems: 45);
		Player.Do("tap Garage Button", "tap Next Button", "tap Tab 3");
		Assert.Equal(Enums.Tab.FreakStuff, GameInfo.CurrentTab);
		Player.Do("tap Helmet Item");
		Assert.True(GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Bought);
		Assert.True(GameObject.Find("UI/Tuning Panel/Character Holder/Character 1/Helmet").activeSelf);
		Assert.False(GameObject.Find("UI/Tuning Panel/Tab Container/Tab 3 Content/Items/Helmet Item").GetComponent<BoxCollider2D>().enabled);
		// The boost count and gems are taken after the helmet, so the drag below can be checked to
		// spend nothing.
		int boost = GameInfo.GetFreakItem(Enums.FreakItem.Boost).Count, gems = PlayerProgression.PremiumCredits;

		// A finger that drags the list on an item and lifts over it scrolls: nothing is bought.
		GameObject item = GameObject.Find("UI/Tuning Panel/Tab Container/Tab 3 Content/Items/Boost Item");
		item.GetComponent<Button>().Scrollable = true; // as the list's items are once the shop tutorial is over
		item.GetComponent<Button>().ScrollDirection = Enums.ScrollDirection.Vertical;
		// Press on the item, move the pointer 20 pixels up while held, then release: the button
		// takes this as a vertical scroll.
		Engine.Press(item);
		Player.Do("wait 0.1");
		Input.mousePosition += new Vector3(0f, 20f, 0f);
		Player.Do("wait 0.1");
		Engine.Release();
		Player.Do("wait 0.2");
		Assert.Equal(boost, GameInfo.GetFreakItem(Enums.FreakItem.Boost).Count);
		Assert.Equal(gems, PlayerProgression.PremiumCredits);
		// A plain tap buys one boost, leaving 15 gems; helmet and boost make two freak items.
		Assert.Contains("Boost Item/Shots Count: " + (boost + 1), Player.Do("tap Boost Item"));
		Assert.Equal(15, PlayerProgression.PremiumCredits);
		Assert.Equal(2, PlayerProgression.Stats.FreakStuffCount);

		// Too few gems: the shop opens.
		Player.Do("tap Spring Item");
		Assert.Equal(Enums.Window.Shop, GameInfo.CurrentWindow);
		// The spring stays unbought with the 15 gems left.
		Assert.False(GameInfo.GetFreakItem(Enums.FreakItem.Spring).Bought);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MissingCoinsCanBePaidWithGemsOrLeadToTheGemDialog()
	{
		MainMenu(coins: 1000, gems: 15);
		Player.Do("tap Garage Button", "tap Next Button");
		// 1000 coins against the 5000 price opens the use-gems dialog, asking 10 gems.
		string screen = Player.Do("tap Top Speed Upgrade");
		Assert.Equal(Enums.Window.UseGems, GameInfo.CurrentWindow);
		Assert.Contains("UI/Out Of Coins Dialog/Use Gems Button/Gem Amount Text: 10", screen);
		Player.Do("tap Use Gems Button");
		// The 10 gems become 10000 coins, 1000 to 11000 and 15 to 5 gems; the upgrade itself is
		// not bought.
		Assert.Equal(11000, PlayerProgression.Credits);
		Assert.Equal(5, PlayerProgression.PremiumCredits);
		Assert.False(UIManagerMenu.instance.OutOfCoinsDialog.activeSelf);

		PlayerProgression.Credits = 0;
		// With 0 coins and only 5 gems the conversion can't be paid, so the buy-gems dialog opens
		// and the coins stay 0.
		Player.Do("tap Top Speed Upgrade", "tap Top Speed Upgrade", "tap Use Gems Button");
		Assert.True(UIManagerMenu.instance.BuyGemsDialog.activeSelf);
		Assert.Equal(0, PlayerProgression.Credits);
		Player.Do("tap Go To Shop Button");
		Assert.False(UIManagerMenu.instance.BuyGemsDialog.activeSelf);
		Assert.True(UIManagerMenu.instance.ShopPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheShopIsOutOfOrderAndItsAdButtonsShowTheNoAdDialog()
	{
		MainMenu();
		// The shop opens on its out-of-order state and records the main menu as previous window.
		Assert.Contains("Out Of Order/Text: OUT OF ORDER", Player.Do("tap Shop Button"));
		Assert.Equal(Enums.Window.MainMenu, GameInfo.PreviousWindow);
		// The forbidden icon marks the ad buttons; each one only opens the no-ad dialog.
		Assert.True(Active("UI/Shop Panel/Gem Ad Button/Forbidden Icon"));
		Player.Do("tap Gem Ad Button");
		Assert.True(UIManagerMenu.instance.NoADDialog.activeSelf);
		Player.Do("tap UI/No Ad Dialog/Close Button", "tap Coin Ad Button");
		Assert.True(UIManagerMenu.instance.NoADDialog.activeSelf);
		Player.Do("tap UI/No Ad Dialog/Close Button", "tap UI/Shop Panel/Close Button");
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		// Nothing was granted: coins and gems stay at the 0 that MainMenu set.
		Assert.Equal(0, PlayerProgression.PremiumCredits + PlayerProgression.Credits);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFuelDialogCountsDownToAFullTankAndOffersNothingUnpaid()
	{
		MainMenu();
		BellariaUtils.UseFuel(3);
		PlayerProgression.LastRefuel = DateTime.Now.AddMinutes(-2);
		// 3 of 10 units used and the last refuel 2 minutes back; InitFuel works out the refill
		// timer from these.
		BellariaUtils.InitFuel();
		string screen = Player.Do("tap Fuel Button");
		Assert.Equal(Enums.Window.Fuel, GameInfo.CurrentWindow);
		// 7 of 10: three refills of 5 minutes, the first 2 minutes under way.
		Assert.Matches(@"Fuel Dialog/Normal Fuel Content/ReFuel Time: (12:5\d|13:00)\n", screen);
		Assert.True(Active("UI/Fuel Dialog/Normal Fuel Content/Watch Ad Button/Denied Icon"));
		Player.Do("tap Watch Ad Button");
		Assert.True(UIManagerMenu.instance.NoADDialog.activeSelf);
		// fullfuel is unpaid too: fuel stays 7 and unlimited fuel stays off.
		Player.Do("tap UI/No Ad Dialog/Close Button", "tap fullfuel", "wait 1");
		Assert.Equal(7, PlayerProgression.Fuel);
		Assert.False(PlayerProgression.UnlimitedFuel);
		Player.Do("key escape");
		Assert.Equal(Enums.Window.MainMenu, GameInfo.CurrentWindow);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACheckpointPreviewShowsItsResultsAndPlaySpendsFuelAndLoadsTheRace()
	{
		MainMenu();
		CheckpointData cp = PlayerProgression.Episodes[0].Checkpoints[0];
		// Best time 75.5 and only the Completed objective done, so one star of three shows.
		cp.BestTime = 75.5f;
		cp.Objectives.First(o => o is Completed).Done = true;
		Player.Do("tap Next Button", "wait 2.5");
		string screen = Player.Do("tap UI/Episode Panel/Map Holder/Episode 1/Checkpoint 1");
		Assert.Equal(Enums.Window.LevelPreview, GameInfo.CurrentWindow);
		Assert.True(GameObject.Find("UI/Level Dialog/1st Star Sprite").GetComponent<SpriteRenderer>().enabled);
		Assert.False(GameObject.Find("UI/Level Dialog/2nd Star Sprite").GetComponent<SpriteRenderer>().enabled);
		Assert.Contains("Level Dialog/Best Time: " + BellariaUtils.GetClockFormat(75.5f, Enums.ClockFormat.WatchClock), screen);
		// Checkpoint 1 costs 1 fuel, taking 10 to 9 on Play.
		Assert.Contains("Level Dialog/Play Button/Play Checkpoint Sprite/Fuel Cost Text: 1", screen);
		Assert.Contains("Level Dialog/Tip_Car/Buy_button/text: 300", screen);
		Assert.True(Active("UI/Level Dialog/Tip_Car/vehicle_position/Tip Car 2(Clone)"));

		Player.Do("tap UI/Level Dialog/Play Button");
		Assert.Equal(9, PlayerProgression.Fuel);
		Assert.Equal(Enums.Scene.Game, GameInfo.NextScene);
		Assert.False(GameInfo.BossBattle || GameInfo.EndlessLevel);
		Assert.Equal(1, GameInfo.CurrentEpisode);
		Assert.Equal(1, GameInfo.CurrentCheckpoint);
		Assert.Equal(1, PlayerProgression.LastActiveCheckpoint);
		// The dump's first line is the loaded scene's name in brackets.
		Assert.Equal("GameScene", Player.Do("wait 2").Split('\n')[0].Trim('[', ']'));
	}

	[Fact]
	public void ABossCheckpointGoesToTheCutSceneAndTooLittleFuelOpensTheFuelWindow()
	{
		MainMenu();
		PlayerProgression.Fuel = 0;
		// With no fuel, Play on checkpoint 3 opens the fuel window instead, the map as previous
		// window.
		Player.Do("tap Next Button", "wait 2.5", "tap UI/Episode Panel/Map Holder/Episode 1/Checkpoint 3", "tap UI/Level Dialog/Play Button");
		Assert.Equal(Enums.Window.Fuel, GameInfo.CurrentWindow);
		Assert.False(UIManagerMenu.instance.LevelPanel.activeSelf);
		Assert.Equal(Enums.Window.EpisodeSelector, GameInfo.PreviousWindow);
		Player.Do("key escape");

		PlayerProgression.Fuel = 10;
		// Checkpoint 6 opens the boss preview; Play takes 1 fuel and goes to the cut scene.
		Player.Do("tap UI/Episode Panel/Map Holder/Episode 1/Checkpoint 6");
		Assert.Equal(Enums.Window.BossPreview, GameInfo.CurrentWindow);
		Player.Do("tap UI/Boss Dialog/Play Button");
		Assert.Equal(9, PlayerProgression.Fuel);
		Assert.True(GameInfo.BossBattle);
		Assert.Equal(Enums.Scene.CutScene, GameInfo.NextScene);
		Assert.Contains("[CutScene]", Player.Do("wait 2"));
	}

	[Fact]
	public void EndlessPreviewShowsTheRecordAndPlayStartsTheEndlessRace()
	{
		MainMenu();
		PlayerProgression.Episodes[1].EndlessScore = 812.34f;
		Player.Do("tap Next Button", "wait 2.5");
		string screen = Player.Do("tap UI/Episode Panel/Map Holder/Episode 2/Endless Button");
		Assert.Equal(Enums.Window.EndlessPreview, GameInfo.CurrentWindow);
		// 812.34 shows with one decimal, as 812.3.
		Assert.Contains("Endless Dialog/Best Score: 812.3", screen);
		Player.Do("tap UI/Endless Dialog/Play Button");
		Assert.True(GameInfo.EndlessLevel);
		Assert.Equal(2, GameInfo.CurrentEpisode);
		// The full 10 less the episode's endless fuel cost.
		Assert.Equal(10 - PlayerProgression.Episodes[1].FuelCost, PlayerProgression.Fuel);
		Assert.Equal(Enums.Scene.Game, GameInfo.NextScene);
		Assert.Contains("[GameScene]", Player.Do("wait 2"));
	}

	[Fact]
	public void TheDailyChallengeStartsOnlyOnceItIsDue()
	{
		MainMenu();
		// A due time an hour ahead keeps the daily drop-down hidden on the map.
		PlayerPrefs.SetString("NextDailyChallenge", DateTime.Now.AddHours(1).ToString());
		Player.Do("tap Next Button", "wait 2.5");
		Assert.False(UIManagerMenu.instance.DailyChallengeDropDown.activeSelf);

		PlayerPrefs.SetString("NextDailyChallenge", DateTime.Now.AddMinutes(-1).ToString());
		// Cleared so the check below sees only what starting the challenge schedules.
		Notifications.Scheduled.Clear();
		Player.Do("tap Back Button", "wait 2.5", "tap Next Button", "wait 2.5", "tap Daily Drop Down", "tap Daily Challenge Button");
		// Starting it moves the next due time about a day ahead and schedules notification 100.
		Assert.True(DateTime.Parse(PlayerPrefs.GetString("NextDailyChallenge")) > DateTime.Now.AddHours(23));
		Assert.Contains(Notifications.Scheduled, n => n.id == 100);
		Assert.Equal(Enums.Scene.Daily, GameInfo.NextScene);
		Assert.Contains("[DailyScene]", Player.Do("wait 2"));
	}

	[Fact]
	public void PurchasesTakeTheirCurrencyOnlyWhenAffordable()
	{
		PlayerProgression.Credits = 100;
		PlayerProgression.PremiumCredits = 5;
		// 101 against 100 coins is refused and takes nothing; exactly 100 is accepted.
		Assert.False(Shop.PurchaseItem(Enums.CreditType.Credits, 101, "x"));
		Assert.True(Shop.PurchaseItem(Enums.CreditType.Credits, 100, "x"));
		// CanAfford only checks and spends nothing.
		Assert.False(Shop.CanAfford(Enums.CreditType.PremiumCredits, 6));
		Assert.True(Shop.PurchaseItem(Enums.CreditType.PremiumCredits, 5, "x"));
		// Each accepted purchase took its full amount, leaving 0 of both.
		Assert.Equal(0, PlayerProgression.Credits + PlayerProgression.PremiumCredits);
	}

	[Fact]
	public void OwningTheFirstEightVehiclesGrantsTheNinth()
	{
		PlayerProgression.Vehicles = BellariaUtils.CreateBaseVehicles();
		// Index 0 is left as CreateBaseVehicles makes it; 1 to 6 are bought here.
		for (int i = 1; i < 7; i++) PlayerProgression.Vehicles[i].Bought = true;
		Assert.False(PlayerProgression.Vehicles[8].Bought);
		PlayerProgression.Vehicles[7].Bought = true;
		// Setting Bought on index 7 grants index 8 at once, with no other call.
		Assert.True(PlayerProgression.Vehicles[8].Bought);
	}
}
