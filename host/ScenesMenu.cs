// MenuScene and the curtain panel prefab (kept across scenes once MenuInit makes it).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void MenuScene()
	{
		// The camera is tagged MainCamera and handed on to MenuEvents below, so the scene relies
		// on this one object for both.
		Camera camera = Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
		// MenuInit gets the curtain prefab loaded by name here; the scene itself never builds a
		// curtain.
		Obj("Menu Init").AddComponent<MenuInit>().CurtainPanelPrefab = Resources.Load<GameObject>(CurtainPanelPrefab);
		Obj("Menu Events").AddComponent<MenuEvents>().MainCamera = camera;
		Obj("Stats Counter").AddComponent<StatsCounter_Menu>();
		// Each clip is loaded by its "Menu/..." path and set on the sound manager's named field.
		MenuSoundManager sounds = Obj("Menu Sound Manager").AddComponent<MenuSoundManager>();
		sounds.MenuMusic = Sound("Menu/Music");
		sounds.MenuAmbience = Sound("Menu/Ambience");
		sounds.ClickSound = Sound("Menu/Click");
		sounds.CurtainSound = Sound("Menu/Curtain");
		sounds.TabChangeSound = Sound("Menu/Tab");
		sounds.CashRegisterSound = Sound("Menu/CashRegister");
		sounds.UpgradeEffectSound = Sound("Menu/Upgrade");
		sounds.Gasoline = Sound("Menu/Gasoline");
		sounds.Splitter = Sound("Menu/Splitter");
		sounds.Jingle = Sound("Menu/Jingle");
		sounds.CheckpointJingle = Sound("Menu/CheckpointJingle");
		sounds.MapMix = Sound("Menu/MapMix");

		// Every panel, bar and dialog built below is a direct child of this UI object, which the
		// mask loop at the end walks.
		GameObject ui = Obj("UI");
		UIManagerMenu m = ui.AddComponent<UIManagerMenu>();
		m.ExtraIcons = Sprites(9);
		m.Background = Obj("Background", ui);
		Obj("Base", Obj("Jean Todt", m.Background)).AddComponent<Animator>();

		m.TopBar = Obj("Top Bar", ui);
		m.CreditsText = Text("Credits Text", m.TopBar);
		m.PremiumCreditsText = Text("Gems Text", m.TopBar);
		Btn("Shop Button", m.TopBar, "shop_button");
		m.FuelContainer = Obj("Fuel Container", m.TopBar);
		Text("Fuel Text", m.FuelContainer);
		SpriteObj("Fuel Icon", m.FuelContainer).AddComponent<FuelNotification>();
		SpriteObj("Fuel Progress Bar", m.FuelContainer);
		Btn("Fuel Button", m.FuelContainer, "fuel_button");
		m.StatsContainer = Obj("Stats Container", m.TopBar);
		Text("Level Text", m.StatsContainer);
		SpriteObj("Progress Bar", m.StatsContainer);

		m.BottomBar = Obj("Bottom Bar", ui);
		// Each bar button gets an icon sprite and a translated text named after its kind, for
		// example "Previous Icon Sprite" and "Previous Text".
		m.PreviousButton = BarButton(m.BottomBar, "Previous", "previous_button");
		m.NextButton = BarButton(m.BottomBar, "Next", "next_button");
		// The false argument builds this sprite inactive, as it does for the panels and dialogs
		// below.
		m.ExtraButton = SpriteObj("Extra Button", m.BottomBar, false);

		// Panels and dialogs start hidden; the third argument is the tag that the mask loop and
		// MenuEvents use to tell them apart.
		m.MainMenuPanel = Obj("Main Menu Panel", ui, null, false);
		Obj("Car Holder", m.MainMenuPanel);
		Obj("Car_position", m.MainMenuPanel);
		Obj("Character Holder", m.MainMenuPanel);
		Obj("character_position", m.MainMenuPanel);
		GameObject events = Obj("Events_BUTTON", m.MainMenuPanel);
		Btn("Events_button", events, "event_button").AddComponent<Animator>();
		m.CanClaimEventAmount = Text("Amount Text", events);
		Btn("Options Button", m.MainMenuPanel, "options_button", "OPTIONS");
		Btn("Garage Button", m.MainMenuPanel, "car_button");
		Btn("Characters Button", m.MainMenuPanel, "character_panel_button");
		Btn("Stats Button", m.MainMenuPanel, "stats_button");
		Btn("Signin Button", m.MainMenuPanel, "sign_in_panel_button");
		Btn("Spin Wheel Button", m.MainMenuPanel, "spin_wheel_button");
		m.menuShareButton = Btn("Share Button", m.MainMenuPanel, "mainmenu_share_button");

		m.EpisodePanel = Obj("Episode Panel", ui, null, false);
		Obj("Map Holder", m.EpisodePanel);
		m.ShopPanel = Obj("Shop Panel", ui, "shop_window", false);
		m.SigninPanel = Obj("Signin Panel", ui, "sign_in_panel", false);
		m.SigninPanel.AddComponent<SigninPanel>();
		Btn("Sign Button", m.SigninPanel, "sign_in_button", "SIGN IN");
		Btn("Close Button", m.SigninPanel, "close_button");
		m.RewardDialog = Obj("Reward Dialog", ui, "reward_panel", false);
		RewardDialog rewards = m.RewardDialog.AddComponent<RewardDialog>();
		// The dialog gets one sprite per value of Enums.Reward, so adding a reward kind adds a
		// slot without any change here.
		rewards.RewardSprites = Sprites(System.Enum.GetValues(typeof(Enums.Reward)).Length);
		// Entry stays inactive and holds only an icon and an amount text.
		rewards.Entry = Obj("Entry", m.RewardDialog, null, false);
		SpriteObj("Icon", rewards.Entry);
		Text("Amount", rewards.Entry);
		Btn("Close Button", m.RewardDialog, "close_button");
		m.LoadingMask = Obj("Loading Mask", ui, null, false);
		m.LoadingMask.AddComponent<MenuLoadingMask>();
		Translated("Text", m.LoadingMask);
		m.PurchaseFailedDialog = Obj("Purchase Failed Dialog", ui, null, false);
		m.OptionsPanel = Obj("Options Panel", ui, "options_window", false);
		OptionButtons(m.OptionsPanel);
		m.ExitConfirmationDialog = Obj("Exit Confirmation Dialog", ui, "exit_confirmation_dialog", false);
		Btn("Exit Button", m.ExitConfirmationDialog, "exit_button", "EXIT");
		Btn("Close Button", m.ExitConfirmationDialog, "close_button");
		m.Fader = SpriteObj("Fader", ui, false);
		m.notificationBox = Obj("Notification Box", ui, null, false).AddComponent<NotificationBox>();
		// The header and description are translated texts placed straight under the box, beside
		// each other.
		m.notificationBox.Header = Translated("Header", m.notificationBox.gameObject);
		m.notificationBox.Description = Translated("Description", m.notificationBox.gameObject);
		// MenuShop and MenuProgress must run before the loop below, because the stats, event,
		// notice and share dialogs they add under the UI object need their masks too.
		MenuShop(m, ui);
		MenuProgress(m, ui);
		// Only direct children of the UI object are checked, and only those whose tag is in
		// DialogTags get a mask. Shop Panel (shop_window) gets one; the untagged Top Bar does not.
		// Adding the mask under the dialog leaves the UI object's child list unchanged while it is
		// walked.
		foreach (Transform dialog in ui.transform)
			if (System.Array.IndexOf(DialogTags, dialog.tag) >= 0) Btn("Mask", dialog.gameObject, "mask");
	}

	// The menu's dialogs that MenuEvents.OnCloseButtonClick closes (the curtain's option panel gets its mask in Curtain); each
	// has its "Mask" (tag mask), which closes it as its close button does.
	static readonly string[] DialogTags = { "shop_window", "options_window", "checkpoint_window", "endless_window", "boss_window",
		"stats_window", "fuel_window", "out_of_coins_window", "buy_more_gems_dialog", "exit_confirmation_dialog", "event_panel",
		"character_panel", "sign_in_panel", "reward_panel", "notice_dialog", "no_ad_dialog", "menu_share_dialog" };

	// "<Kind> Button" with its "<Kind> Icon Sprite" and "<Kind> Text".
	static GameObject BarButton(GameObject bar, string kind, string tag)
	{
		GameObject button = Btn(kind + " Button", bar, tag);
		SpriteObj(kind + " Icon Sprite", button);
		Translated(kind + " Text", button);
		return button;
	}

	// "Options Container" with the SFX and Music buttons, whose "Disabled" sprites show while the option is off, and the panel's close button.
	static void OptionButtons(GameObject panel)
	{
		// Both option buttons share this container, while the close button sits on the panel
		// itself.
		GameObject container = Obj("Options Container", panel);
		foreach (string kind in new[] { "SFX", "Music" })
		{
			// Each kind gives the tag in lower case and the label in upper case: "SFX" gives
			// sfx_button and "SFX", and "Music" gives music_button and "MUSIC".
			GameObject button = Btn(kind + " Button", container, kind.ToLower() + "_button", kind.ToUpper());
			// Disabled is nested under the button's sprite, not placed beside it.
			SpriteObj("Disabled", SpriteObj(kind + " Sprite", button));
		}
		Btn("Close Button", panel, "close_button");
	}

	// The curtain: the Play button shows once the SDK init or the connection timeout lets it; tips show behind the closed curtain.
	static GameObject Curtain()
	{
		// The tag matches the object's name, "Curtain Panel".
		GameObject go = Obj("Curtain Panel", null, "Curtain Panel");
		CurtainPanel curtain = go.AddComponent<CurtainPanel>();
		curtain.CurtainAnimation = go.AddComponent<Animator>();
		curtain.Mask = SpriteObj("Mask", go);
		curtain.sideMaskLeft = SpriteObj("Side Mask Left", go, false);
		curtain.sideMaskRight = SpriteObj("Side Mask Right", go, false);
		curtain.LoadingIndicator = SpriteObj("Loading Indicator", go);
		curtain.PlayButton = Btn("Play Button", go, "play_button", "PLAY");
		// The play button carries a SlideOut.
		curtain.PlayButton.AddComponent<SlideOut>();
		curtain.BottomRight = Obj("Bottom Right", go);
		Btn("Option Button", curtain.BottomRight, "curtain_option_button", "OPTIONS");
		// The option panel's tag is curtain_option_panel, which is not in DialogTags, and the
		// curtain is not under the menu's UI object, so the mask loop never reaches it.
		curtain.OptionPanel = Obj("Option Panel", go, "curtain_option_panel", false);
		OptionButtons(curtain.OptionPanel);
		// That is why the mask is added here by hand.
		Btn("Mask", curtain.OptionPanel, "mask");
		curtain.Tips = Obj("Tips", go, null, false);
		curtain.tipTexts = new List<GameObject>();
		// Tips are numbered from the list's current count. The first tip is "Tip 1", built while
		// the list is empty, so it alone starts active. An empty Constants.Tips leaves tipTexts
		// empty and nothing shown.
		foreach (string tip in Constants.Tips)
		{
			GameObject text = Translated("Tip " + (curtain.tipTexts.Count + 1), curtain.Tips, tip).gameObject;
			text.SetActive(curtain.tipTexts.Count == 0);
			curtain.tipTexts.Add(text);
		}
		return go;
	}
}
