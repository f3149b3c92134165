// GameScene: the race. GameInit loads the level and spawns the car and driver; the HUD and its panels sit far from the
// track (GUI camera at GuiOrigin) so their colliders never meet the car.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The GUI root is moved here and every HUD child is parented with local positions kept, so
	/// each child sits at this point plus its offset: the Bottom Bar's (0, -3.5) puts it at (-1000,
	/// -1003.5) in the world.
	/// </summary>
	static readonly Vector3 GuiOrigin = new Vector3(-1000f, -1000f, 0f);

	/// <summary>
	/// Builds the race scene; Register hands it to Application.RegisterScene through a lambda.
	/// GameSceneExtras runs last so that its additions can find every object built before it.
	/// </summary>
	static partial void GameScene()
	{
		GameInit init = Obj("Game Init").AddComponent<GameInit>();
		// Both start inactive and are only handed to GameInit, which decides whether to show them.
		init.TutorialObject = Obj("Tutorial Object", null, null, false);
		init.EndlessObject = Obj("Endless Object", null, null, false);
		// This resolves only because Register adds the curtain prefab under CurtainPanelPrefab
		// before any scene loads.
		init.CurtainPanelObject = Resources.Load<GameObject>(CurtainPanelPrefab);
		Obj("Game Manager").AddComponent<GameManager>();
		Obj("Game Events").AddComponent<GameEvents>();
		Obj("Car Info").AddComponent<CarInfo>();
		GameSounds();

		Camera main = Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
		// A half-height of 12 units shows 24 units vertically; at the host's 1280×720 screen that
		// is about 42.7 units across.
		main.orthographicSize = 12f;
		// The camera gets the "Camera Spot" prefab that RegisterRacePrefabs builds, an object
		// carrying only CameraSpot.
		main.gameObject.AddComponent<SmoothCamera2D>().CameraSpot = Resources.Load<GameObject>("Prefabs/Camera Spot");

		GameObject gui = Obj("GUI");
		gui.transform.position = GuiOrigin;
		// As a child of the GUI root, this camera sits at GuiOrigin and looks at the HUD rather
		// than the track.
		Camera guiCamera = Obj("GUI Camera", gui).AddComponent<Camera>();
		// The main camera's depth is never set, so this higher depth is what makes the HUD render
		// after the race view.
		guiCamera.depth = 1f;
		UIManagerGame m = gui.AddComponent<UIManagerGame>();
		m.FlagIcon = new Sprite();
		m.ClockIcon = new Sprite();
		m.NoDamageIcon = new Sprite();
		m.BallSackIcon = new Sprite();
		// There is one slot per enum value, filled with blank sprites so that lookups by character
		// or vehicle find an entry.
		m.CharacterIcons = Sprites(System.Enum.GetValues(typeof(Enums.Character)).Length);
		m.VehicleObjects = new GameObject[System.Enum.GetValues(typeof(Enums.Vehicle)).Length];
		// Every vehicle slot gets the same "Vehicle Icon" prefab, a bare sprite object.
		for (int i = 0; i < m.VehicleObjects.Length; i++) m.VehicleObjects[i] = Resources.Load<GameObject>("Prefabs/Vehicle Icon");
		TopBar(m, gui);
		BottomBar(m, gui);
		m.PausePanel = PausePanel(gui);
		m.OutOfFuelPanel = Obj("Out Of Fuel Panel", gui, null, false);
		Translated("Text", m.OutOfFuelPanel, "UI.OutOfFuel");
		GameButton("Exit Button", m.OutOfFuelPanel, "exit_button");
		m.GameOverNotification = GameOverPanel(gui);
		m.VictoryPanel = VictoryPanelObj(m, gui);
		m.ShopPanel = ShopPanel(gui);
		m.LoadingMask = Obj("Loading Mask", gui, null, false);
		m.LoadingMask.AddComponent<GameLoadingMask>();
		Text("Text", m.LoadingMask);
		// The tag is how the game locates this dialog. Its close button is an InGameButton tagged
		// close_button.
		m.PurchaseFailedDialog = Obj("Purchase Failed Dialog", gui, "purchase_failed_window", false);
		GameButton("Close Button", m.PurchaseFailedDialog, "close_button");
		m.NoADDialog = Obj("No AD Dialog", gui, "no_ad_dialog", false);
		Translated("Text", m.NoADDialog, "UI.NoAD");
		GameButton("Close Button", m.NoADDialog, "close_button");
		m.NotificationBox = Obj("Notification Box", gui, null, false).AddComponent<NotificationBox>();
		// No key is passed, so Translated leaves Key at its default; the notification code fills
		// in the text.
		m.NotificationBox.Header = Translated("Header", m.NotificationBox.gameObject);
		m.NotificationBox.Description = Translated("Description", m.NotificationBox.gameObject);
		// The text starts empty, and Host.Screen lists only non-empty texts, so this line appears
		// only once something is written to it.
		Text("Dialog Text", gui);

		Obj("Bling Bling").AddComponent<ParticleSystem>();
		GameObject silhouette = Obj("Silhouette");
		Silhouette s = silhouette.AddComponent<Silhouette>();
		// The component is built disabled, and its sprite count matches the character icons.
		s.enabled = false;
		s.sprites = Sprites(m.CharacterIcons.Length);
		SpriteObj("Silhouette Sprite", silhouette);
		s.TrailSmoke = Obj("Trail Smoke", silhouette).AddComponent<ParticleSystem>();
		// A 40-unit-tall collider at the world origin.
		Obj("ReverseRoadBlock").AddComponent<BoxCollider2D>().size = new Vector2(1f, 40f);
		// Unlike the ramp stacks that Level builds (reusable false), this scene-level stack is
		// reusable.
		TokenStackObj("Reusable Token Stack", true);
		GameSceneExtras();
	}

	static void GameSounds()
	{
		GameSoundManager g = Obj("Game Sound Manager").AddComponent<GameSoundManager>();
		// Each Sound call creates a new FMODAsset whose path is "event:/" plus the given string.
		g.HeadHit = Sound("Game/HeadHit"); g.BodyHit = Sound("Game/BodyHit"); g.TireHit = Sound("Game/TireHit");
		g.CoinPickupSmall = Sound("Game/CoinSmall"); g.CoinPickupLarge = Sound("Game/CoinLarge");
		g.PauseEffect = Sound("Game/Pause"); g.AirScoreEffect = Sound("Game/AirScore"); g.ClickSound = Sound("Game/Click");
		g.FlipSound = Sound("Game/Flip"); g.SwooshEffect = Sound("Game/Swoosh"); g.ChingEffect = Sound("Game/Ching");
		g.Explode = Sound("Game/Explode"); g.ExplodeLaugh = Sound("Game/ExplodeLaugh");
		g.VictoryFanfare = Sound("Game/Fanfare"); g.VictoryWindow = Sound("Game/VictoryWindow"); g.VictoryStar = Sound("Game/Star");
		g.Gasoline = Sound("Game/Gasoline"); g.BoardClank = Sound("Game/BoardClank"); g.MetalBoardClank = Sound("Game/MetalClank");
		g.VictoryMix = Sound("Game/VictoryMix"); g.FailMix = Sound("Game/FailMix"); g.ExplodeMix = Sound("Game/ExplodeMix");
		g.RedBullSlurb = Sound("Game/Slurb"); g.LaceIsOn = Sound("Game/LaceIsOn"); g.YouSuckl = Sound("Game/YouSuck");
		g.AsphaltScreech = Sound("Game/AsphaltScreech"); g.GravelScreech = Sound("Game/GravelScreech");
		g.AsphaltBrake = Sound("Game/AsphaltBrake"); g.GravelBrake = Sound("Game/GravelBrake");
		// This loop depends on GameSoundManager having already allocated CountdownTicks; each slot
		// i gets "Game/Tick" followed by i.
		for (int i = 0; i < g.CountdownTicks.Length; i++) g.CountdownTicks[i] = Sound("Game/Tick" + i);
		// Because the object is inactive, Host.Screen skips this GUIText.
		g.DSPUsage = Obj("DSP Usage", g.gameObject, null, false).AddComponent<GUIText>();
	}

	// Top bar: credits, gems, timer, level and its bar, the pause button, the stars, the radar and the score texts.
	static void TopBar(UIManagerGame m, GameObject gui)
	{
		m.TopBar = Obj("Top Bar", gui);
		m.Credits = Text("Coins Text", m.TopBar);
		m.PremiumCredits = Text("Food Text", m.TopBar);
		m.Timer = Text("Timer", m.TopBar);
		m.PlayerLevel = Text("Level Text", m.TopBar);
		m.ProgressBar = SpriteObj("Progress Bar", m.TopBar).transform;
		GameButton("Pause Button", m.TopBar, "ingame_pause");
		GameObject stars = Obj("Stars", Obj("Left Corner", m.TopBar));
		stars.AddComponent<SpriteRenderer>();
		m.StarsScript = stars.AddComponent<Stars>();
		foreach (string star in new[] { "1st Star Sprite", "2nd Star Sprite", "3rd Star Sprite" })
			SpriteObj(star, stars).GetComponent<SpriteRenderer>().enabled = false;
		SpriteObj("Boss Special Delivery Icon", stars).GetComponent<SpriteRenderer>().enabled = false;
		m.SpecialDeliveryText = Text("Special Delivery Text", stars);
		// ScoreText disables the MeshRenderer. Host.Texts skips a TextMesh with a disabled
		// renderer, so air and spin scores stay off the printed screen until shown.
		m.AirScore = ScoreText("Air Score", m.TopBar);
		m.SpinScore = ScoreText("Spin Score", m.TopBar);
		m.Countdown = Text("Countdown", m.TopBar);
		m.Countdown.GetComponent<MeshRenderer>().enabled = false;
		m.LevelUp = SpriteObj("Level Up", m.TopBar).AddComponent<LevelUpEffect>();
		m.LevelUp.GetComponent<SpriteRenderer>().enabled = false;
		Obj("Star Particle", m.LevelUp.gameObject).AddComponent<ParticleSystem>();
		m.RPMPointer = SpriteObj("RPM Pointer", m.TopBar);
		m.SpeedPointer = SpriteObj("Speed Pointer", m.TopBar);

		GameObject radarObj = Obj("Radar", m.TopBar);
		RadarScript radar = radarObj.AddComponent<RadarScript>();
		// Icons at x = -2 sit on the left and icons at 2 on the right. Only the player and finish
		// icons start active.
		radar.PlayerIcon = RadarIcon("Player Icon", radarObj, -2f, true);
		radar.BossIcon = RadarIcon("Boss Icon", radarObj, -2f, false);
		radar.TorchIcon = RadarIcon("Torch Icon", radarObj, -2f, false);
		radar.FinishIcon = RadarIcon("Finish Icon", radarObj, 2f, true);
		radar.RecordIcon = RadarIcon("Record Icon", radarObj, 2f, false);
		radar.Fuse = SpriteObj("Fuse", radarObj).transform;
		radar.TripMeter = Text("Trip Meter", radarObj);
		radar.TripMeter.gameObject.SetActive(false);
		// This text is parented to the inactive Record Icon, so it stays hidden until that icon is
		// activated.
		radar.RecordText = Text("Record Text", radar.RecordIcon);
		radar.WaterDripping = Resources.Load<GameObject>("Prefabs/Water Dripping");
		radar.SmallWaterSplash = Resources.Load<GameObject>("Prefabs/Small Water Splash");
	}

	static GameObject RadarIcon(string name, GameObject radar, float x, bool active)
	{
		GameObject icon = SpriteObj(name, radar, active);
		icon.transform.localPosition = new Vector3(x, 0f, 0f);
		return icon;
	}

	static TextMesh ScoreText(string name, GameObject parent)
	{
		TextMesh text = Text(name, parent);
		text.GetComponent<MeshRenderer>().enabled = false;
		text.gameObject.AddComponent<ScoreEffect>();
		return text;
	}

	// Bottom bar: the pedals "Gas" and "Break" (TouchInput reads their collider names), and the boost and spring buttons.
	static void BottomBar(UIManagerGame m, GameObject gui)
	{
		m.BottomBar = Obj("Bottom Bar", gui);
		m.BottomBar.transform.localPosition = new Vector3(0f, -3.5f, 0f);
		TouchInput input = Obj("Touch Input", gui).AddComponent<TouchInput>();
		// GetComponentInChildren finds the GUI Camera because BottomBar runs before ShopPanel adds
		// its scroll camera, which is also inactive.
		input.GUICamera = gui.GetComponentInChildren<Camera>();
		// Pedal returns the sprite child, not the collider object that carries the name TouchInput
		// reads, so renaming "Gas" or "Break" changes input.
		input.GasSprite = Pedal("Gas", m.BottomBar, 6f);
		input.BrakeSprite = Pedal("Break", m.BottomBar, -6f);
		m.BoostButton = UseButton("Boost", m.BottomBar, 3f);
		Text("Boost Icon", SpriteObj("Boost Sprite", m.BoostButton));
		m.SpringButton = UseButton("Spring", m.BottomBar, -3f);
		Text("amount", m.SpringButton);
	}

	static GameObject Pedal(string name, GameObject bar, float x)
	{
		GameObject pedal = Obj(name, bar);
		pedal.transform.localPosition = new Vector3(x, 0f, 0f);
		// The touch area (radius 1) belongs to the unscaled parent; only the sprite is shrunk to
		// 0.3.
		pedal.AddComponent<CircleCollider2D>().radius = 1f;
		GameObject sprite = SpriteObj(name + " Sprite", pedal);
		sprite.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
		return sprite;
	}

	static GameObject UseButton(string name, GameObject bar, float x)
	{
		GameObject button = SpriteObj(name, bar);
		button.transform.localPosition = new Vector3(x, 0f, 0f);
		button.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
		return button;
	}

	// An in-game button: sprite, collider, InGameButton and the tag that picks its GameEvents handler.
	static GameObject GameButton(string name, GameObject parent, string tag, string label = null) { return Btn<InGameButton>(name, parent, tag, label); }

	// "Restart Button/Restart Sprite/Fuel Text|Fuel Icon", as the pause and game-over panels show the retry fuel.
	static void RestartButton(GameObject panel)
	{
		// The RETRY label becomes a Label child of the button, next to Restart Sprite, which holds
		// the fuel text and icon.
		GameObject sprite = SpriteObj("Restart Sprite", GameButton("Restart Button", panel, "retry_button", "RETRY"));
		Text("Fuel Text", sprite);
		SpriteObj("Fuel Icon", sprite);
	}

	static GameObject PausePanel(GameObject gui)
	{
		GameObject panel = Obj("Pause Panel", gui, null, false);
		GameButton("Resume Button", panel, "ingame_resume", "RESUME");
		RestartButton(panel);
		GameButton("Exit Button", panel, "exit_button", "EXIT");
		foreach (string kind in new[] { "SFX", "Music" })
		{
			// This produces tags sfx_button and music_button, and labels SFX and MUSIC. Each
			// sprite holds a "Disabled" overlay.
			GameObject button = GameButton(kind + " Button", panel, kind.ToLower() + "_button", kind.ToUpper());
			SpriteObj("Disabled", SpriteObj(kind + " Sprite", button));
		}
		return panel;
	}

	// "Rewards Container" (exp, tokens, character) and "Right Container/NotBoughtVehicle" with its buy button.
	static void Rewards(GameObject panel)
	{
		GameObject rewards = Obj("Rewards Container", panel);
		// Both children are named "amount-text" but sit under exp and tokens, so their paths
		// differ.
		Text("amount-text", Obj("exp", rewards));
		Text("amount-text", Obj("tokens", rewards));
		SpriteObj("character-icon", Obj("character-slot", rewards));
		// The vehicle offer starts inactive; it has a buy button tagged ingame_buy_vehicle that
		// shows a price.
		GameObject offer = Obj("NotBoughtVehicle", Obj("Right Container", panel), null, false);
		Obj("vehicle-point", offer);
		Translated("vehicle-name-text", offer);
		Text("price-text", GameButton("buy-button", offer, "ingame_buy_vehicle"));
		Translated("result-text", offer);
	}

	static GameObject GameOverPanel(GameObject gui)
	{
		GameObject panel = Obj("Game Over Panel", gui, null, false);
		RestartButton(panel);
		GameButton("Exit Button", panel, "exit_button", "EXIT");
		Translated("ProTip Text", panel);
		Translated("Episode Text", panel);
		Rewards(panel);
		GameObject fails = Obj("Fail Sprites", panel);
		// One inactive fail sprite is made per character, named by index from 0 upward.
		for (int i = 0; i < System.Enum.GetValues(typeof(Enums.Character)).Length; i++) SpriteObj("Fail Sprite " + i, fails, false);
		return panel;
	}

	static GameObject VictoryPanelObj(UIManagerGame m, GameObject gui)
	{
		GameObject panel = Obj("Victory Panel", gui, null, false);
		panel.AddComponent<VictoryPanel>();
		GameObject challenges = Obj("Challenge Container", panel);
		for (int i = 1; i <= 3; i++)
		{
			GameObject challenge = Obj("Challenge " + i, challenges);
			SpriteObj("Challenge Icon", challenge);
			SpriteObj("Challenge OK Icon", challenge);
			Translated("Challenge Text", challenge);
		}
		Text("Best Time Value", Obj("Best Time Container", panel, null, false));
		Rewards(panel);
		// FindChild depends on Rewards (the line above) having created Right Container already.
		// Called earlier, it returns null and .gameObject throws.
		GameObject share = Obj("SharePanel", panel.transform.FindChild("Right Container").gameObject, null, false);
		Text("count", share);
		Obj("denied", share);
		GameButton("Watch Ad Button", share, "victory_watch_ad_button");
		m.StarContainer = Obj("Star Container", panel);
		// Three inactive stars are created, each with its own particle child.
		for (int i = 1; i <= 3; i++) Obj("Particle", SpriteObj("Star " + i, m.StarContainer, false)).AddComponent<ParticleSystem>();
		GameButton("Retry Button", panel, "retry_button", "RETRY");
		// The tag is chosen once, when the scene is built, from the GameInfo values at that
		// moment.
		GameButton("Next Button", panel, NextIsBoss() ? "boss_button" : "next_button", "NEXT");
		GameButton("Exit Button", panel, "exit_button", "EXIT");
		return panel;
	}

	// NEXT is the boss button (InGameButton's boss_button) in a checkpoint race whose next checkpoint is the boss.
	static bool NextIsBoss()
	{
		// Tutorial, endless and boss races never lead to a boss, and CurrentEpisode below 1 would
		// index Episodes at -1.
		if (GameInfo.Tutorial || GameInfo.EndlessLevel || GameInfo.BossBattle || GameInfo.CurrentEpisode < 1) return false;
		System.Collections.Generic.List<CheckpointData> checkpoints = PlayerProgression.Episodes[GameInfo.CurrentEpisode - 1].Checkpoints;
		// CurrentCheckpoint is used as the index of the next checkpoint. With 4 checkpoints,
		// CurrentCheckpoint 3 checks checkpoints[3]; CurrentCheckpoint 4 fails the bound, so NEXT
		// keeps next_button.
		return GameInfo.CurrentCheckpoint < checkpoints.Count && checkpoints[GameInfo.CurrentCheckpoint].Boss;
	}

	// The in-game shop: gem offers from the store (none while unpaid, so "Out Of Order"), the ad buttons and close.
	static GameObject ShopPanel(GameObject gui)
	{
		GameObject panel = Obj("Shop Panel", gui, null, false);
		ShopPanelIngame shop = panel.AddComponent<ShopPanelIngame>();
		GameObject credits = Obj("Credits", panel);
		Credit_scroll_ingame scroll = credits.AddComponent<Credit_scroll_ingame>();
		scroll.ScrollContainer = Obj("Scroll Container", credits);
		// The gem offer is an inactive template inside the scroll container.
		GameButton("Gem Offer", scroll.ScrollContainer, "premium_credits_button_in_game").SetActive(false);
		scroll.gui_camera = gui.GetComponentInChildren<Camera>();
		// The scroll camera starts inactive, and so does "Out Of Order" below; the shop code
		// decides whether to show them.
		scroll.scrollCamera = Obj("Scroll Camera", credits, null, false).AddComponent<Camera>();
		Obj("Bunding Box", credits).AddComponent<BoxCollider2D>();
		Translated("Out Of Order", credits, "UI.OutOfOrder").gameObject.SetActive(false);
		GameObject gem = GameButton("Gem AD Button", panel, "gem_ad_button");
		shop.gemADText = Text("Text", gem);
		shop.gemAdForbbidenIcon = SpriteObj("Forbidden", gem);
		GameObject coin = GameButton("Coin AD Button", panel, "coin_ad_button");
		shop.coinADText = Text("Text", coin);
		shop.coinAdForbbidenIcon = SpriteObj("Forbidden", coin);
		GameButton("Close Button", panel, "ingame_close_button");
		return panel;
	}

	// The reusable stack: five tokens, placed again ahead of the car once it has passed them.
	static GameObject TokenStackObj(string name, bool reusable)
	{
		GameObject go = Obj(name);
		TokenStack stack = go.AddComponent<TokenStack>();
		stack.Reusable = reusable;
		stack.Sprites = Sprites(5);
		// The five tokens are placed 3 units apart, at local x 0, 3, 6, 9 and 12.
		for (int i = 0; i < 5; i++)
		{
			GameObject token = SpriteObj("Token " + (i + 1), go);
			token.transform.localPosition = new Vector3(i * 3f, 0f, 0f);
			CircleCollider2D c = token.AddComponent<CircleCollider2D>();
			c.isTrigger = true;
			c.radius = 0.6f;
			// Each token's 0.6-radius trigger uses TokenCollect with the default raycast layers.
			// Level uses the same builder for its ramp stack.
			token.AddComponent<TokenCollect>().layerToCheck = Physics2D.DefaultRaycastLayers;
		}
		return go;
	}
}
