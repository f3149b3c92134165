// What the menu's progress jobs add to the MenuScene set-up: the stats/achievements dialog, the events panel with its gift
// packs, the sign-in panel's ad button, the share and notice dialogs, the options panel's link buttons, and the menu
// tutorial prefabs.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The achievement items in the stats dialog; the first is the one the achievement tutorial points at (claimable after the prologue's character).
	static readonly Enums.Achievement[] AchievementList = {
		Enums.Achievement.CharacterCount, Enums.Achievement.FrontFlip, Enums.Achievement.BackFlip, Enums.Achievement.AirTime,
		Enums.Achievement.Deaths, Enums.Achievement.MetersTravelled, Enums.Achievement.UseBoost, Enums.Achievement.TakeHit,
		Enums.Achievement.LevelStar, Enums.Achievement.MaxUpgrade, Enums.Achievement.BuyFreakStuff, Enums.Achievement.MaxLevelCount,
	};

	static partial void MenuProgress(UIManagerMenu m, GameObject ui)
	{
		GameObject scrollCamera = Obj("Scroll Camera", ui, null, false);
		scrollCamera.AddComponent<Camera>();
		scrollCamera.AddComponent<ScrollCamera>();

		// The unclaimed-achievement badge on the stats button.
		SpriteObj("Level Notification", m.MainMenuPanel.transform.FindChild("Stats Button").gameObject).AddComponent<LevelNotification>();
		StatsPanel(m, ui, scrollCamera);
		EventPanel(m, ui, scrollCamera);

		Btn("Signin Ad Button", m.SigninPanel, "sign_in_watch_ad_button");

		m.MenuShareDialog = Obj("Menu Share Dialog", ui, "menu_share_dialog", false);
		Btn("Friend Share Button", m.MenuShareDialog, "friend_share_button");
		Btn("WeiXin Share Button", m.MenuShareDialog, "weixin_share_button");
		Btn("Close Button", m.MenuShareDialog, "close_button");

		m.NoticeDialog = Obj("Notice Dialog", ui, "notice_dialog", false);
		NoticeDialog notice = m.NoticeDialog.AddComponent<NoticeDialog>();
		notice.ScrollCamera = scrollCamera;
		notice.ScrollCameraSize = 3.5f;
		notice.offSet = 0.5f;
		notice.Target = Obj("Text Holder", m.NoticeDialog).transform;
		notice.Title = Text("Title", m.NoticeDialog);
		notice.Content = Text("Content", notice.Target.gameObject);
		Obj("Top Snap Point", m.NoticeDialog);
		Obj("Bottom Snap Point", m.NoticeDialog);
		Obj("Drag Area", m.NoticeDialog).AddComponent<BoxCollider2D>().size = new Vector2(10f, 5f);
		m.NoticeDialog.AddComponent<BoxCollider2D>();
		Btn("Close Button", m.NoticeDialog, "close_button");

		// The options panel's links and services.
		Btn("Privacy Button", m.OptionsPanel, "privacy_button");
		Btn("Team Button", m.OptionsPanel, "team_button");
		Btn("More Games Button", m.OptionsPanel, "more_games_button");
		Btn("Serve Button", m.OptionsPanel, "serve_button");
		Btn("Game Center Button", m.OptionsPanel, "game_center_button");
		m.GooglePlayConnectButtonGO = Btn("Google Play Button", m.OptionsPanel, "google_play_button");
		m.GooglePlayConnect = new Sprite();
		m.GooglePlayDisconnect = new Sprite();
		Translatable status = Translated("Label", m.GooglePlayConnectButtonGO);
		m.GooglePlayConnectButton = status.GetComponent<TextMesh>();
		m.GooglePlayConnectButtonGO.AddComponent<PlayServicesButton>().ConnectionStatus = m.GooglePlayConnectButton;
	}

	// The stats window: the achievements list (a VerticalScroll the code knows as "Achievements Container") and the stats tab.
	static void StatsPanel(UIManagerMenu m, GameObject ui, GameObject scrollCamera)
	{
		m.StatsPanel = Obj("Stats Panel", ui, "stats_window", false);
		StatsDialog dialog = m.StatsPanel.AddComponent<StatsDialog>();
		Btn("Achievements Tab", m.StatsPanel, "achievements_tab_button");
		Btn("Stats Tab", m.StatsPanel, "stats_tab_button");
		Btn("Close Button", m.StatsPanel, "close_button");
		dialog.StatsContent = Obj("Stats Content", m.StatsPanel, null, false);
		dialog.AchievementsContent = Obj("Achievements Container", m.StatsPanel);
		dialog.AchievementsContent.AddComponent<BoxCollider2D>();
		Obj("Drag Area", dialog.AchievementsContent).AddComponent<BoxCollider2D>().size = new Vector2(10f, 5f);
		Obj("Top Snap Point", dialog.AchievementsContent);
		Obj("Bottom Snap Point", dialog.AchievementsContent);
		GameObject holder = Obj("Achievements Holder", dialog.AchievementsContent);
		VerticalScroll scroll = dialog.AchievementsContent.AddComponent<VerticalScroll>();
		scroll.ScrollCamera = scrollCamera;
		scroll.Target = holder.transform;
		scroll.ScrollCameraSize = 3.5f;
		scroll.offSet = 1.5f;
		foreach (Enums.Achievement type in AchievementList)
		{
			GameObject go = Obj("Achievement Item", holder);
			AchievementItem item = go.AddComponent<AchievementItem>();
			item.AchievementType = type;
			item.Title = Text("Title", go);
			item.Description = Text("Description", go);
			item.Reward = Text("Reward", go);
			SpriteObj("Done", go, false);
			GameObject progression = Obj("Progression", go);
			SpriteObj("Progress Bar", progression);
			Text("Progress Text", progression);
			item.LevelContainer = Obj("Levels", go);
			foreach (string level in new[] { "1st", "2nd", "3rd" }) SpriteObj(level + " Level Sprite", item.LevelContainer, false);
			item.ReclaimButton = Btn("Reclaim Button", go, "reclaim_button");
		}
	}

	// The events window: a tab per gift pack or event (the packs' settings decide which show) and its content page.
	static void EventPanel(UIManagerMenu m, GameObject ui, GameObject scrollCamera)
	{
		m.EventPanel = Obj("Event Panel", ui, "event_panel", false);
		event_Panel panel = m.EventPanel.AddComponent<event_Panel>();
		Btn("Close Button", m.EventPanel, "close_button");

		GameObject tabs = Obj("Event Tabs", m.EventPanel);
		Obj("Bunding Box", tabs).AddComponent<BoxCollider2D>().size = new Vector2(15f, 2f);
		GameObject tabHolder = Obj("Tab Holder", tabs);
		panel.EventContentsHolder = Obj("Contents", m.EventPanel);
		foreach (int id in new[] { 1002, 1003, 2001, 2002 })
		{
			GameObject tab = Btn("Tab " + id, tabHolder, "event_tab");
			tab.GetComponent<Button>().Parameter = id;
			Obj("Snap Point", tab, "snap_point");
			SpriteObj("Icon", tab);
		}
		GiftPackPage(panel.EventContentsHolder, "Panda Pack", 1002);
		GiftPackPage(panel.EventContentsHolder, "F1 Pack", 1003);
		EventPage(panel.EventContentsHolder, "Level Complete Event", 2001, Enums.Event.LevelComplete);
		EventPage(panel.EventContentsHolder, "Three Star Event", 2002, Enums.Event.LevelThreeStar);

		event_tabs_scroll scroll = tabs.AddComponent<event_tabs_scroll>();
		scroll.ScrollContainer = tabHolder;
		scroll.ScrollCamera = scrollCamera;
		scroll.ScrollCameraSize = 1.5f;
		scroll.nextButton = Btn("Next Tab Button", tabs, "next_event_tab_button");
		scroll.PreviousButton = Btn("Previous Tab Button", tabs, "previous_event_tab_button");
	}

	// A gift pack bought whole: the page is its buy button, priced as its car.
	static void GiftPackPage(GameObject holder, string name, int id)
	{
		GameObject page = Btn(name, holder, "gift_Pack");
		page.GetComponent<Button>().Parameter = id;
		ShopItem item = page.AddComponent<ShopItem>();
		item.CreditType = Enums.CreditType.PremiumCredits;
		item.Price = 1000;
		Text("text_buy", page, "1000");
		Text("text_bought", page, "BOUGHT").gameObject.SetActive(false);
	}

	// A milestone event: the page is its claim button; EventItem fills in the next step's reward and the progress.
	static void EventPage(GameObject holder, string name, int id, Enums.Event type)
	{
		GameObject page = Btn(name, holder, "event_content");
		page.GetComponent<Button>().Parameter = id;
		page.AddComponent<EventItem>().eventType = type;
		SpriteObj("button", page);
		GameObject rewards = Obj("Rewards", page);
		foreach (string reward in new[] { "premiumCredit", "credit", "boost", "helmet" }) Text("Amount", SpriteObj(reward, rewards));
		Text("text_requirement", page);
		Text("text_buy", page);
		Text("text_bought", page, "BOUGHT").gameObject.SetActive(false);
	}

	// The menu tutorials LoadMainMenu (and closing the stats window) start after the prologue: each step is a hidden hint the
	// manager shows in turn, moved on by the tap the code names.
	static partial void RegisterMenuProgressPrefabs()
	{
		Resources.Register("Tutorial/CharacterTutorial", () => Tutorial<TutorialCharacterManager>("CharacterTutorial",
			"TAP CHARACTERS", "CHOOSE", "LEVEL UP", "CLOSE"));
		Resources.Register("Tutorial/AchievementTutorial", () => Tutorial<TutorialAchievementManager>("AchievementTutorial",
			"TAP STATS", "CLAIM YOUR REWARD", "CLOSE"));
		Resources.Register("Tutorial/ShopTutorial", () => {
			TutorialShopManager shop = Tutorial<TutorialShopManager>("ShopTutorial", "TAP GARAGE", "TAP YOUR CAR", "UPGRADE SPEED",
				"OPEN ITEMS", "BUY AN ITEM", "BUY AN ITEM", "BUY AN ITEM", "SCROLL", "BUY AN ITEM", "TAP OKAY", "CONTINUE TO MAP").GetComponent<TutorialShopManager>();
			shop.sliderFinger = SpriteObj("Finger", shop.tutorialObjects[shop.sliderIndex].tutorialObject).transform;
			return shop.gameObject;
		});
	}

	static GameObject Tutorial<T>(string name, params string[] hints) where T : BaseTutorialManager<T>
	{
		GameObject go = Obj(name);
		T manager = go.AddComponent<T>();
		manager.tutorialObjects = new List<TutorialObject>();
		foreach (string hint in hints)
		{
			GameObject step = SpriteObj("Step " + (manager.tutorialObjects.Count + 1), go, false);
			Text("Hint", step, hint);
			manager.tutorialObjects.Add(new TutorialObject { tutorialObject = step });
		}
		return go;
	}
}
