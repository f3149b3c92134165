// The MenuScene's shop side: garage and tuning, characters, freak items, the shop, fuel and coins-for-gems dialogs,
// the episode map with its level, boss and endless previews, the daily challenge drop-down, and the car deliverer
// that takes the chosen car to the race.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The models LevelDialog shows as its recommended car, one per vehicle in PlayerProgression.Vehicles order.
	public const string TipCarPrefab = "Prefabs/Tip Car/";

	/// <summary>
	/// Registers nine factories under the keys TipCarPrefab + "1" to "9". Key i + 1 builds "Tip Car
	/// i+1" with car code i, so key "4" draws code 3. LevelDialogObj loads these same keys into
	/// LevelDialog.Vehicles. Both loops hard-code 9, so keep them equal.
	/// </summary>
	static partial void RegisterMenuPrefabs()
	{
		for (int i = 0; i < 9; i++)
		{
			// A C# for loop shares one variable across iterations. Without this copy, every lambda
			// would read i after the loop ended and build all nine cars with code 9.
			int code = i;
			Resources.Register(TipCarPrefab + (i + 1), () => CarGraphic("Tip Car " + (code + 1), null, code));
		}
	}

	/// <summary>
	/// The vehicles list is built once and shared by the main-menu cars and the garage, so index i
	/// means the same car in both. Preconditions: MainMenuPanel needs children "Car Holder" and
	/// "Character Holder", because Transform.FindChild returns null and .gameObject then throws.
	/// Map reads m.EpisodePanel, and Dialogs reads m.ShopPanel and m.PurchaseFailedDialog. None of
	/// these are created here, so they must already be set.
	/// </summary>
	static void MenuShop(UIManagerMenu m, GameObject ui)
	{
		List<FreakData.Vehicle> vehicles = BellariaUtils.CreateBaseVehicles();
		m.UpgradeSprites = Sprites(7);
		m.StarIcons = Sprites(3);
		m.CheckpointIcons = Sprites(3);
		// One camera draws whichever scroll list is open (characters, shop, freak items).
		GameObject scrollCamera = Obj("Scroll Camera", null, null, false);
		scrollCamera.AddComponent<Camera>();
		scrollCamera.AddComponent<ScrollCamera>();
		Obj("Car Deliverer").AddComponent<CarDeliverer>();

		// Main menu: every car (CarItem) and the drivers in character ID order.
		GameObject holder = m.MainMenuPanel.transform.FindChild("Car Holder").gameObject;
		// Index i is passed as the car code and cast to Enums.Vehicle in CarItemObj. The vehicles
		// list must therefore follow that enum's order, e.g. "Car 1" gets code 0 and vehicles[0].
		for (int i = 0; i < vehicles.Count; i++) CarItemObj(Obj("Car " + (i + 1), holder), i, vehicles[i]);
		GameObject characters = m.MainMenuPanel.transform.FindChild("Character Holder").gameObject;
		// The character count 3 is hard-coded here, in Tuning, in Characters and in Sprites(3) for
		// the character icons. Change them together.
		for (int i = 0; i < 3; i++) SpriteObj("Character " + (i + 1), characters);

		// Tuning, Characters and Dialogs all get the one scrollCamera made above, so their scroll
		// lists share a single camera.
		Garage(m, ui, vehicles);
		Tuning(m, ui, scrollCamera);
		Characters(m, ui, scrollCamera);
		Map(m, ui);
		Dialogs(m, ui, scrollCamera);
	}

	// A car item (main menu or garage): the car's graphic as first child, CarItem, its slot and its settings panel.
	static void CarItemObj(GameObject item, int code, FreakData.Vehicle vehicle)
	{
		CarGraphic("Car Graphic", item, code);
		CarItem car = item.AddComponent<CarItem>();
		// The int is cast straight to the enum with no range check, so a code past the last
		// Enums.Vehicle value still compiles.
		car.CarCode = (Enums.Vehicle)code;
		car.CreditType = vehicle.CreditType;
		Obj("Garage Slot", item);
		Obj("show_car_settings", Obj("Car_State", item), null, false);
	}

	// A car as the menu shows it (UpgradeGraphics): the parts its upgrades change, the boost motors and the driver's point.
	static GameObject CarGraphic(string name, GameObject parent, int code)
	{
		GameObject go = Obj(name, parent);
		UpgradeGraphics graphics = go.AddComponent<UpgradeGraphics>();
		graphics.CarCode = (Enums.Vehicle)code;
		graphics.MotorSprites = Sprites(7);
		graphics.BodySprites = Sprites(7);
		graphics.SuspensionSprites = Sprites(7);
		graphics.TireSprites = Sprites(7);
		// Every car gets these six part sprites, whatever its code.
		foreach (string part in new[] { "Body", "Motor", "Suspension Front", "Suspension Back", "Wheel Front", "Wheel Back" }) SpriteObj(part, go);
		// Only the Fourth vehicle gets a middle wheel. TankCar.GetID returns Enums.Vehicle.Fourth,
		// so this is the tank's extra wheel.
		if (code == (int)Enums.Vehicle.Fourth) SpriteObj("Wheel Middle", go);
		SpriteObj("Boost Motors", go, false);
		Obj("Dude Point", go);
		return go;
	}

	static void Garage(UIManagerMenu m, GameObject ui, List<FreakData.Vehicle> vehicles)
	{
		m.GaragePanel = Obj("Garage Panel", ui, null, false);
		CarScroll scroll = m.GaragePanel.AddComponent<CarScroll>();
		m.GaragePanel.AddComponent<GaragePanel>();
		scroll.ScrollContainer = Obj("Cars", m.GaragePanel);
		for (int i = 0; i < vehicles.Count; i++)
		{
			GameObject item = Btn("Car " + (i + 1), scroll.ScrollContainer, "car_button");
			// Garage cars sit 6 units apart along x: "Car 1" at 0, "Car 3" at 12.
			item.transform.localPosition = new Vector3(i * 6f, 0f, 0f);
			CarItemObj(item, i, vehicles[i]);
			Obj("snap point", item, "snap_point");
			Text("Price Text", Obj("Price Tag", item));
			// The panel sprite exists on every garage car, but its renderer starts switched off.
			SpriteObj("Panel", item).GetComponent<SpriteRenderer>().enabled = false;
			// The name and description text come from the vehicle's own language keys. The
			// description starts inactive.
			Translated("Car Name Text", item, vehicles[i].LanguageKey);
			Translated("Car Description Text", item, vehicles[i].DescriptionLanguageKey).gameObject.SetActive(false);
		}
		GameObject panel = Obj("Car Setting Panel", m.GaragePanel);
		// ShowCurrentVehicle is false here. The tuning panel's copy at its CarSettings call passes
		// true.
		scroll.showCarSetting = CarSettings("Car Settings", panel, false);
		// The scroll gets two anchor transforms. The show position is left at the panel's local
		// origin, and the hide position is put 5 units below it.
		scroll.CarSettingShowPosition = Obj("Car Setting Show Position", m.GaragePanel).transform;
		scroll.CarSettingHidePosition = Obj("Car Setting Hide Position", m.GaragePanel).transform;
		scroll.CarSettingHidePosition.localPosition = new Vector3(0f, -5f, 0f);
	}

	// ShowCarSetting with its four bars (speed, control, grip, down force).
	static ShowCarSetting CarSettings(string name, GameObject parent, bool current)
	{
		GameObject go = Obj(name, parent);
		ShowCarSetting settings = go.AddComponent<ShowCarSetting>();
		settings.ShowCurrentVehicle = current;
		// Sliders always holds exactly four bars, indexed in the order of the bars array: 0 speed,
		// 1 control, 2 grip, 3 down force.
		settings.Sliders = new GameObject[4];
		string[] bars = { "Speed", "Control", "Grip", "Down Force" };
		for (int i = 0; i < 4; i++)
		{
			settings.Sliders[i] = Obj(bars[i], go);
			// Every bar gets the same six sprite children, so the bars differ only by name and
			// index.
			foreach (string part in new[] { "slider", "slider_right", "max_upgrade_slider", "max_upgrade_slider_right", "upgrade_slider", "upgrade_slider_right" })
				SpriteObj(part, settings.Sliders[i]);
		}
		return settings;
	}

	static void Tuning(UIManagerMenu m, GameObject ui, GameObject scrollCamera)
	{
		m.TuningPanel = Obj("Tuning Panel", ui, null, false);
		m.TuningPanel.AddComponent<TuningPanel>();
		Obj("Item", m.TuningPanel).AddComponent<RepositionGUI>();
		GameObject drivers = Obj("Character Holder", m.TuningPanel);
		for (int i = 0; i < 3; i++)
		{
			// Each of the three tuning drivers is a UIDude with its own Helmet and Magnet sprites,
			// held in HelmetHolder and Magnet.
			UIDude dude = SpriteObj("Character " + (i + 1), drivers).AddComponent<UIDude>();
			dude.HelmetHolder = SpriteObj("Helmet", dude.gameObject);
			dude.Magnet = SpriteObj("Magnet", dude.gameObject);
		}
		Obj("Sparkles", m.TuningPanel).AddComponent<ParticleSystem>();
		// This settings object is not stored on m; only its name "show_car_settings" and
		// ShowCurrentVehicle true set it apart.
		CarSettings("show_car_settings", m.TuningPanel, true);

		m.TabContainer = Obj("Tab Container", m.TuningPanel);
		Btn("Tab 1", m.TabContainer, "car_tab");
		Btn("Tab 2", m.TabContainer, "character_tab");
		// Only the freak tab carries the RedPoint sprite.
		SpriteObj("RedPoint", Btn("Tab 3", m.TabContainer, "freak_tab"));
		GameObject upgrades = Obj("Tab 1 Content", m.TabContainer);
		string[] names = { "Top Speed", "Spin", "Suspension", "Tires" };
		// Index i becomes Enums.CarUpgrade, so the names order (Top Speed, Spin, Suspension,
		// Tires) must follow that enum. The same four appear as Speed, Spin, Suspension and Tire
		// magnifications on the vehicles.
		for (int i = 0; i < 4; i++)
		{
			GameObject go = Btn(names[i] + " Upgrade", upgrades, "upgrade_button");
			GameObject tag = Obj("Price Tag", go);
			// The price text gets a Translatable component that starts disabled.
			Text("Price Text", tag).gameObject.AddComponent<Translatable>().enabled = false;
			UpgradeItem item = go.AddComponent<UpgradeItem>();
			item.UpgradeType = (Enums.CarUpgrade)i;
			item.PriceTag = tag;
			// Each price tag holds both a coins icon and a gems icon, and both are handed to the
			// UpgradeItem.
			item.CreditsObject = SpriteObj("Credits Icon", tag);
			item.PremiumCreditsObject = SpriteObj("Gems Icon", tag);
			SpriteObj("Level Indicator", go).AddComponent<LevelBar>().LevelSprites = Sprites(7);
		}
		// The character tab's content is an empty object.
		Obj("Tab 2 Content", m.TabContainer, null, false);

		// The freak items: every child of the list's Target is a Button with a FreakShopItem.
		GameObject freak = Obj("Tab 3 Content", m.TabContainer, null, false);
		VerticalScroll list = freak.AddComponent<VerticalScroll>();
		list.ScrollCamera = scrollCamera;
		list.ScrollCameraSize = 5f;
		list.offSet = 1.5f;
		freak.AddComponent<BoxCollider2D>();
		Obj("Drag Area", freak).AddComponent<BoxCollider2D>();
		Obj("Top Snap Point", freak);
		Obj("Bottom Snap Point", freak);
		list.Target = Obj("Items", freak).transform;
		// The item names come from the enum's ToString, e.g. Enums.FreakItem.Boost gives "Boost
		// Item".
		foreach (Enums.FreakItem code in new[] { Enums.FreakItem.Boost, Enums.FreakItem.Helmet, Enums.FreakItem.Magnet, Enums.FreakItem.Spring, Enums.FreakItem.ballon, Enums.FreakItem.ExtraTime })
		{
			GameObject go = Btn(code + " Item", list.Target.gameObject, "freakstuff_button");
			GameObject tag = Obj("Price Tag", go);
			Text("Price Text", tag);
			FreakShopItem item;
			// Boost alone gets the BoostItem subclass, with its shots ball and shots count text
			// both starting hidden. The other five get a plain FreakShopItem.
			if (code == Enums.FreakItem.Boost)
			{
				BoostItem boost = go.AddComponent<BoostItem>();
				boost.shotsBall = SpriteObj("Shots Ball", go, false);
				boost.shotsCount = Text("Shots Count", go).gameObject;
				boost.shotsCount.SetActive(false);
				item = boost;
			}
			else item = go.AddComponent<FreakShopItem>();
			item.FreakItemCode = code;
			// Boost and Spring are consumables; Helmet, Magnet, ballon and ExtraTime are durables.
			item.ItemType = code == Enums.FreakItem.Boost || code == Enums.FreakItem.Spring ? Enums.ItemType.Consumable : Enums.ItemType.Durable;
			// All six freak items are priced in premium credits.
			item.CreditType = Enums.CreditType.PremiumCredits;
			item.PriceTag = tag;
		}
	}

	static void Characters(UIManagerMenu m, GameObject ui, GameObject scrollCamera)
	{
		m.CharacterPanel = Obj("Character Panel", ui, "character_panel", false);
		CharacterScroll scroll = m.CharacterPanel.AddComponent<CharacterScroll>();
		scroll.ScrollCamera = scrollCamera;
		scroll.ScrollCameraSize = 5f;
		// The icons are copied into a new List, so CharacterIcons is a separate list from the
		// array Sprites returns.
		scroll.CharacterIcons = new List<Sprite>(Sprites(3));
		Obj("Bunding Box", m.CharacterPanel).AddComponent<BoxCollider2D>();
		scroll.ScrollContainer = Obj("Characters", m.CharacterPanel);
		for (int i = 0; i < 3; i++)
		{
			GameObject character = SpriteObj("Character " + (i + 1), scroll.ScrollContainer);
			// Character sprites sit 4 units apart, so "Character 2" is at x 4 and "Character 3" at
			// 8.
			character.transform.localPosition = new Vector3(i * 4f, 0f, 0f);
			Obj("snap point", character, "snap_point");
		}
		GameObject info = Obj("Character Info", m.CharacterPanel);
		Translated("Character Name Text", info);
		Translated("Character Description Text", info);
		Translated("Character Skill Name Text", info);
		Translated("Character Skill Description Text", info);
		SpriteObj("Character Icon", info);
		// The choose button holds two states as children: "Bought", labelled SELECT, and "Not
		// Bought", with its own button_text.
		GameObject choose = Btn("Choose Button", info, "select_character");
		Text("Label", Obj("Bought", choose), "SELECT");
		Text("button_text", Obj("Not Bought", choose));
		scroll.levelProgressBar = SpriteObj("Level Progress Bar", m.CharacterPanel).transform;
		scroll.LevelText = Text("Level Text", m.CharacterPanel);
		scroll.LevelExpText = Text("Level Exp Text", m.CharacterPanel);
		// There are two upgrade buttons, one paid in credits and one in gems. Only their price
		// texts are kept on the scroll.
		scroll.UpgradeCreditPriceText = Text("Price Text", Btn("Upgrade Credits Button", m.CharacterPanel, "upgrade_character_Credit"));
		scroll.UpgradePremiumCreditPriceText = Text("Price Text", Btn("Upgrade Gems Button", m.CharacterPanel, "upgrade_character_PremiumCredits"));
		scroll.BoughtOrUpgradedText = Translated("Bought Or Upgraded Text", m.CharacterPanel);
		Btn("Previous Character Button", m.CharacterPanel, "previous_character_button");
		Btn("Next Character Button", m.CharacterPanel, "next_character_button");
		Btn("Close Button", m.CharacterPanel, "close_button");
	}

	// The episode map (MapScroll over "Map Holder/Episode N": its checkpoints in order, a snap point and the endless
	// button), the way back, the garage, the daily challenge drop-down and the three previews.
	static void Map(UIManagerMenu m, GameObject ui)
	{
		// EpisodePanel is not created here and must already have a "Map Holder" child, or
		// FindChild returns null and the next steps throw.
		GameObject panel = m.EpisodePanel;
		panel.AddComponent<BoxCollider2D>();
		MapScroll map = panel.AddComponent<MapScroll>();
		map.ScrollContainer = panel.transform.FindChild("Map Holder").gameObject;
		map.SideButtonSprites = Sprites(3);
		map.LeftSlideButton = SpriteObj("Left Slide Button", panel).transform;
		map.LeftSlideButton.gameObject.AddComponent<BoxCollider2D>();
		map.RightSlideButton = SpriteObj("Right Slide Button", panel).transform;
		map.RightSlideButton.gameObject.AddComponent<BoxCollider2D>();
		Enums.Episode[] episodes = { Enums.Episode.Hillbilly, Enums.Episode.Ghetto, Enums.Episode.Scifi, Enums.Episode.Communism, Enums.Episode.Escobar, Enums.Episode.NorvaVel };
		// These are parallel arrays: checkpoints[e] is the checkpoint count of episodes[e], e.g.
		// Hillbilly 6, Escobar 10, NorvaVel 5. Both must keep the same length.
		int[] checkpoints = { 6, 7, 8, 9, 10, 5 };
		for (int e = 0; e < episodes.Length; e++)
		{
			GameObject episode = Obj("Episode " + (e + 1), map.ScrollContainer);
			// Each episode takes a 30-unit slot along x: "Episode 1" at 0, "Episode 6" at 150.
			episode.transform.localPosition = new Vector3(e * 30f, 0f, 0f);
			for (int c = 1; c <= checkpoints[e]; c++)
			{
				// Checkpoints are numbered from 1. The same number is used for the name, the label
				// and the Button's Parameter.
				GameObject cp = Btn("Checkpoint " + c, episode, "checkpoint_button", c.ToString());
				cp.GetComponent<Button>().Parameter = c;
				// x = 4c - 12 puts checkpoint 1 at -8, checkpoint 3 at 0 and checkpoint 10 at 28.
				// Even Escobar's ten therefore stay inside the 30-unit slot.
				cp.transform.localPosition = new Vector3(c * 4f - 12f, 0f, 0f);
			}
			Obj("Snap Point", episode, "snap_point");
			GameObject endless = SpriteObj("Endless Button", episode);
			// SpriteObj takes no tag argument, so the endless button's tag is set here. It gets
			// its own collider and the episode it belongs to.
			endless.tag = "endless_button";
			endless.AddComponent<BoxCollider2D>();
			endless.AddComponent<EndlessButton>().Episode = episodes[e];
		}
		Btn("Back Button", panel, "back_to_mainmenu_button");
		Btn("Tuning Button", panel, "garage_button");
		// The daily drop-down starts inactive. Its DropDown uses OffSet -2 and Slow 0.2, and its
		// one child is the DAILY button.
		m.DailyChallengeDropDown = Btn("Daily Drop Down", panel, "daily_dropdown_button");
		m.DailyChallengeDropDown.SetActive(false);
		DropDown dropDown = m.DailyChallengeDropDown.AddComponent<DropDown>();
		dropDown.OffSet = -2f;
		dropDown.Slow = 0.2f;
		Btn("Daily Challenge Button", m.DailyChallengeDropDown, "daily_challenge_button", "DAILY");

		m.LevelPanel = LevelDialogObj(ui);
		m.BossPanel = Obj("Boss Dialog", ui, "boss_window", false);
		// The boss dialog's play button uses the same "play_checkpoint_button" string as the level
		// dialog's.
		PlayButton(m.BossPanel, "play_checkpoint_button");
		Btn("Close Button", m.BossPanel, "close_button");

		m.EndlessPanel = Obj("Endless Dialog", ui, "endless_window", false);
		EndlessDialog endlessDialog = m.EndlessPanel.AddComponent<EndlessDialog>();
		Text("Best Score Text", m.EndlessPanel);
		Text("Best Score", m.EndlessPanel);
		// Only the endless dialog keeps a reference to its play button.
		endlessDialog.PlayEndlessButton = PlayButton(m.EndlessPanel, "play_endless_button");
		Btn("Close Button", m.EndlessPanel, "close_button");
	}

	// "Play Button" with "Play Checkpoint Sprite" showing the fuel cost.
	static GameObject PlayButton(GameObject dialog, string tag)
	{
		// The caller's string is passed through to Btn, so the boss, endless and level dialogs
		// each build this same layout with their own string.
		GameObject play = Btn("Play Button", dialog, tag, "PLAY");
		GameObject sprite = SpriteObj("Play Checkpoint Sprite", play);
		Text("Fuel Cost Text", sprite);
		SpriteObj("Fuel Icon", sprite);
		return play;
	}

	// LevelDialog: stars, the three challenges, best time, checkpoint number, play with its fuel cost and the
	// recommended car with its buy / choose / chosen buttons.
	static GameObject LevelDialogObj(GameObject ui)
	{
		GameObject go = Obj("Level Dialog", ui, "checkpoint_window", false);
		LevelDialog dialog = go.AddComponent<LevelDialog>();
		dialog.NoDamageIcon = new Sprite();
		dialog.BallSackIcon = new Sprite();
		// Vehicles is filled by index: entry i is the factory registered as "Tip Car i+1" with car
		// code i.
		dialog.Vehicles = new GameObject[9];
		for (int i = 0; i < 9; i++) dialog.Vehicles[i] = Resources.Load<GameObject>(TipCarPrefab + (i + 1));
		foreach (string star in new[] { "1st Star Sprite", "2nd Star Sprite", "3rd Star Sprite" }) SpriteObj(star, go);
		for (int i = 1; i <= 3; i++)
		{
			GameObject challenge = Obj("Challenge " + i, go);
			SpriteObj("Challenge OK Icon", challenge);
			SpriteObj("Challenge Icon", challenge);
			Translated("Challenge Text", challenge);
		}
		// This finds "Challenge 2" built by the loop above, so that loop must run first. Only the
		// second challenge gets the ExtraTime sparkles.
		Obj("ExtraTime_Sparkles", go.transform.FindChild("Challenge 2").gameObject).AddComponent<ParticleSystem>();
		Obj("Buy Credits Button", go, null, false);
		Obj("Buy Item Button", go, null, false);
		PlayButton(go, "play_checkpoint_button");
		Translated("Best Time Text", go);
		Text("Best Time", go);
		Text("Number Text", go);
		// The recommended car block holds a vehicle position, its name, a buy button, a CHOOSE
		// button and a CHOSEN sprite with no collider.
		GameObject tip = Obj("Tip_Car", go);
		Obj("vehicle_position", tip);
		Translated("Name", tip);
		Text("text", Btn("Buy_button", tip, "ingame_buy_vehicle"));
		Btn("Choose Button", tip, "ingame_change_car_button", "CHOOSE");
		Text("Label", SpriteObj("Chosen Button", tip), "CHOSEN");
		Btn("Close Button", go, "close_button");
		return go;
	}

	// The shop (its gem packs, the ad buttons), the out-of-coins and buy-gems dialogs, fuel, no-ad and purchase-failed.
	static void Dialogs(UIManagerMenu m, GameObject ui, GameObject scrollCamera)
	{
		// ShopPanel is not created here and must exist before this call, as must
		// PurchaseFailedDialog below.
		ShopDialog shop = m.ShopPanel.AddComponent<ShopDialog>();
		GameObject gemAd = Btn("Gem Ad Button", m.ShopPanel, "gem_ad_button");
		// Both ad buttons follow the same shape: a watch-ad text and a forbidden icon, each stored
		// on ShopDialog.
		shop.gemADText = Text("Watch Ad Text", gemAd);
		shop.gemAdForbbidenIcon = SpriteObj("Forbidden Icon", gemAd);
		GameObject coinAd = Btn("Coin Ad Button", m.ShopPanel, "coin_ad_button");
		shop.coinADText = Text("Watch Ad Text", coinAd);
		shop.coinAdForbbidenIcon = SpriteObj("Forbidden Icon", coinAd);
		GameObject credits = Obj("Credit Scroll", m.ShopPanel);
		CreditScroll scroll = credits.AddComponent<CreditScroll>();
		scroll.ScrollCamera = scrollCamera;
		scroll.ScrollCameraSize = 5f;
		Obj("Bunding Box", credits).AddComponent<BoxCollider2D>();
		Text("Text", Obj("Out Of Order", credits, null, false), "OUT OF ORDER");
		scroll.ScrollContainer = Obj("Credit Items", credits);
		// The gem pack the scroll names after each "GEM" item and clones for more.
		GameObject pack = Btn("Gem Pack", scroll.ScrollContainer, "premium_credits_button");
		// The pack starts inactive; the existing comment above describes how CreditScroll uses it.
		pack.SetActive(false);
		Translated("Credit Price Text", pack);
		Text("Credit Amount Text", pack);
		Translated("Best Value Text", pack).gameObject.SetActive(false);
		Obj("snap point shop", pack);
		Btn("Close Button", m.ShopPanel, "close_button");

		m.OutOfCoinsDialog = Obj("Out Of Coins Dialog", ui, "out_of_coins_window", false);
		GemDialog gems = m.OutOfCoinsDialog.AddComponent<GemDialog>();
		gems.CoinMissingText = Text("Coins Missing Text", m.OutOfCoinsDialog);
		GameObject useGems = Btn("Use Gems Button", m.OutOfCoinsDialog, "use_gems_button");
		gems.GemAmountText = Text("Gem Amount Text", useGems);
		// This relies on Btn having added a Button component, as the checkpoint buttons'
		// GetComponent<Button> in Map also does.
		gems.GemButtonObject = useGems.GetComponent<Button>();
		Btn("Close Button", m.OutOfCoinsDialog, "close_button");

		m.BuyGemsDialog = Obj("Buy Gems Dialog", ui, "buy_more_gems_dialog", false);
		Text("Text", m.BuyGemsDialog, "NOT ENOUGH GEMS");
		Btn("Go To Shop Button", m.BuyGemsDialog, "shop_button", "SHOP");
		Btn("Close Button", m.BuyGemsDialog, "close_button");

		m.FuelPanel = Obj("Fuel Dialog", ui, "fuel_window", false);
		FuelDialog fuel = m.FuelPanel.AddComponent<FuelDialog>();
		fuel.NormalFuelContent = Obj("Normal Fuel Content", m.FuelPanel);
		Text("ReFuel Time", fuel.NormalFuelContent);
		Text("ReFuel Time Description", fuel.NormalFuelContent);
		fuel.WatchADButton = Btn("Watch Ad Button", fuel.NormalFuelContent, "watch_ad_button");
		Text("Watch Ad Text", fuel.WatchADButton);
		fuel.DeniedIcon = SpriteObj("Denied Icon", fuel.WatchADButton);
		// Fuel offers are matched by the purchase item's Type against the button's name.
		fuel.oneYuanFuelTankButton = Btn("1fullfuel", fuel.NormalFuelContent, "oneyuan_fullfuel_button");
		// The unlimited-fuel button hangs off the dialog itself rather than the normal content,
		// and is the one fuel button given a ShopItem.
		fuel.UnlimitedFuelButton = Btn("fullfuel", m.FuelPanel, "unlimited_fuel_button");
		fuel.UnlimitedFuelButton.AddComponent<ShopItem>();
		fuel.UnlimitedFuelContent = Obj("Unlimited Fuel Content", m.FuelPanel, null, false);
		Text("Text", fuel.UnlimitedFuelContent, "UNLIMITED FUEL");
		Btn("Close Button", m.FuelPanel, "close_button");

		m.NoADDialog = Obj("No Ad Dialog", ui, "no_ad_dialog", false);
		Text("Text", m.NoADDialog, "NO AD AVAILABLE");
		Btn("Close Button", m.NoADDialog, "close_button");
		// The purchase-failed dialog only gets its text and close button here; the object itself
		// is taken as it is on m.
		Text("Text", m.PurchaseFailedDialog, "PURCHASE FAILED");
		Btn("Close Button", m.PurchaseFailedDialog, "close_button");
	}
}
