// SpinWheelScene (a UI screen: the wheel with its twelve sectors, spin/shop/back buttons bound to SpinWheelEvent, the shop
// and no-ad dialogs) and DailyScene (camera, parallax layers, scattered diamonds, a magnet circling the player, the button).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The prefab key registered by RegisterSpinDailyPrefabs.
	/// </summary>
	public const string DiamondPrefab = "Levels/Bonus/Diamond";

	// The wheel's sectors in order round the wheel, 30 degrees apart: reward, amount and the weight of its pick.
	static SpinWheelEvent.SpinWheelReward[] WheelRewards()
	{
		// Twelve sectors at 30 degrees each make 360, so adding or removing one breaks the
		// spacing. The weights sum to 109.
		return new[]
		{
			Sector(Enums.Reward.Credits, 1000, 20), Sector(Enums.Reward.PremiumCredits, 5, 10), Sector(Enums.Reward.Booster, 1, 10),
			Sector(Enums.Reward.Credits, 2000, 15), Sector(Enums.Reward.Spring, 1, 10), Sector(Enums.Reward.PremiumCredits, 10, 5),
			Sector(Enums.Reward.Credits, 500, 20), Sector(Enums.Reward.Booster, 2, 5), Sector(Enums.Reward.Credits, 5000, 5),
			Sector(Enums.Reward.Spring, 2, 5), Sector(Enums.Reward.PremiumCredits, 20, 2), Sector(Enums.Reward.Credits, 10000, 2),
		};
	}

	static partial void SpinWheelScene()
	{
		GameObject screen = Obj("Spin Wheel");
		SpinWheelEvent spin = screen.AddComponent<SpinWheelEvent>();
		GameObject top = Obj("Top Bar", screen);
		spin.credit = UIText("Credits Text", top);
		spin.premiumCredit = UIText("Gems Text", top);

		spin.wheel = Obj("Wheel", screen).AddComponent<wheelController>();
		// The wheel's Rigidbody2D is kinematic.
		spin.wheel.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		// The spin curve is linear from (0, 0) to (1, 1).
		spin.wheel.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		SpinWheelEvent.SpinWheelReward[] rewards = WheelRewards();
		for (int i = 0; i < rewards.Length; i++)
		{
			sector s = Obj("Sector " + (i + 1), spin.wheel.gameObject).AddComponent<sector>();
			// Sector i is turned i × 30 degrees, so Sector 4 (Credits 2000) sits at 90. Sectors
			// are added to wheel.sectors in the same order as the rewards.
			s.transform.localEulerAngles = new Vector3(0f, 0f, i * 30f);
			s.reward = rewards[i];
			spin.wheel.sectors.Add(s);
		}

		spin.director = Obj("Director", screen).AddComponent<director_spinwheel>();
		spin.director.tipBubble = Obj("Tip Bubble", spin.director.gameObject);
		spin.director.tipText = UIText("Tip Text", spin.director.tipBubble);
		spin.director.getRewardBubble = Obj("Reward Bubble", spin.director.gameObject, null, false);
		spin.waitTime = Obj("Wait Time", screen).AddComponent<timeControl_spinWheel>();
		spin.waitTime.Timetext = UIText("Time Text", spin.waitTime.gameObject);

		spin.SpinButtons = Obj("Spin Buttons", screen);
		// The free-spin button calls StartSpinFreeClicked, and its "Free Count" text becomes
		// spin.freeCount.
		spin.freeCount = UIText("Free Count", UIBtn("Free Spin Button", spin.SpinButtons, spin.StartSpinFreeClicked));
		GameObject adSpin = UIBtn("AD Spin Button", spin.SpinButtons, spin.StartSpinADClicked);
		spin.adCount = UIText("AD Count", adSpin);
		spin.adDeniedIcon = Obj("Denied Icon", adSpin);
		spin.coinSpinButton = Obj("Coin Spin Button", screen);
		UIBtn("Shop Button", screen, spin.shopButtonClicked);
		UIBtn("Back Button", screen, spin.Quit);
		spin.endParticle = Obj("End Particle", screen).AddComponent<ParticleSystem>();

		spin.shopPanel = Obj("Shop Panel", screen, null, false);
		shopPanel_spinWheel shop = spin.shopPanel.AddComponent<shopPanel_spinWheel>();
		// The shop panel holds a reference back to the SpinWheelEvent that owns it.
		shop.spinWheelEvent = spin;
		GameObject gemAd = UIBtn("Gem AD Button", spin.shopPanel, shop.OnGemADButtonClicked);
		shop.adGemCount = UIText("Count", gemAd);
		shop.gemAdDeneid = Obj("Denied Icon", gemAd);
		GameObject coinAd = UIBtn("Coin AD Button", spin.shopPanel, shop.OnCoinADButtonClicked);
		shop.adCoinCount = UIText("Count", coinAd);
		shop.coinAdDeneid = Obj("Denied Icon", coinAd);
		UIBtn("Close Button", spin.shopPanel, () => spin.shopPanel.SetActive(false));

		spin.sprites = new System.Collections.Generic.List<SpinWheelEvent.SpinWheelRewardSprite>();
		// There is one sprite entry for each reward type used in WheelRewards: Credits,
		// PremiumCredits, Booster and Spring.
		foreach (Enums.Reward r in new[] { Enums.Reward.Credits, Enums.Reward.PremiumCredits, Enums.Reward.Booster, Enums.Reward.Spring })
			spin.sprites.Add(new SpinWheelEvent.SpinWheelRewardSprite { rewardType = r, rewardSprite = new Sprite() });
		spin.allRewardsPanel = Obj("All Rewards Panel", screen, null, false);
		showAllRewards all = spin.allRewardsPanel.AddComponent<showAllRewards>();
		all.group = Obj("Grid", spin.allRewardsPanel).AddComponent<GridLayoutGroup>();
		all.Entry = Obj("Entry", spin.allRewardsPanel, null, false);
		Obj("icon", all.Entry).AddComponent<Image>();

		spin.NoADDialog = Obj("No AD Dialog", screen, null, false);
		// The close handler belongs to the NoADDialog_SpinWheel component added on the dialog
		// itself.
		UIBtn("Close Button", spin.NoADDialog, spin.NoADDialog.AddComponent<NoADDialog_SpinWheel>().OnCloseButtonClicked);
		UIText("Text", spin.NoADDialog, "NO AD");
	}

	// Nothing here grants a reward or leaves the scene: no script of the game does.
	static partial void DailyScene()
	{
		// The magnet below circles this object, which is tagged "Player".
		GameObject player = SpriteObj("Player", null);
		player.tag = "Player";
		Camera camera = Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
		camera.orthographicSize = 12f;
		// The camera's CameraSpot is loaded from the "Prefabs/Camera Spot" resource.
		camera.gameObject.AddComponent<SmoothCameraDailyBonus>().CameraSpot = Resources.Load<GameObject>("Prefabs/Camera Spot");

		DailySoundManager sounds = Obj("Daily Sound Manager").AddComponent<DailySoundManager>();
		sounds.DailyMusic = Sound("Daily/Music");
		sounds.HeadHitAsset = Sound("Daily/HeadHit");
		sounds.ButtonClick = Sound("Daily/ButtonClick");

		// Two parallax layers are made, with speeds 0.9 and 0.5, and each uses its speed for both
		// X and Y.
		foreach (float speed in new[] { 0.9f, 0.5f })
		{
			paralaxObject_dailyBonus layer = SpriteObj("Parallax " + speed).AddComponent<paralaxObject_dailyBonus>();
			layer.MoveSpeedX = layer.MoveSpeedY = speed;
		}

		createDiamonds diamonds = Obj("Diamonds").AddComponent<createDiamonds>();
		diamonds.SpawnStartPoint = Obj("Spawn Start Point", diamonds.gameObject).transform;
		// 20 diamonds, with x settings start 5 and area 100, and y settings start 2 and area 10.
		diamonds.NumberOfDiamonds = 20;
		diamonds.SpawnStartX = 5f;
		diamonds.SpawnAreaX = 100f;
		diamonds.SpawnStartY = 2f;
		diamonds.SpawnAreaY = 10f;

		magnet_around magnet = SpriteObj("Magnet").AddComponent<magnet_around>();
		// The magnet starts 2 units along x and circles the player's transform.
		magnet.transform.position = new Vector3(2f, 0f, 0f);
		magnet.target = player.transform;

		GameObject button = SpriteObj("Daily Button");
		button.AddComponent<BoxCollider2D>();
		button.AddComponent<daily_button>().mouseDownScale = 1f;
	}

	static partial void RegisterSpinDailyPrefabs()
	{
		// Each load of DiamondPrefab runs this factory, giving a sprite with rotate_diamonds at
		// rotating_speed 90.
		Resources.Register(DiamondPrefab, () =>
		{
			GameObject diamond = SpriteObj("Diamond");
			diamond.AddComponent<rotate_diamonds>().rotating_speed = 90f;
			return diamond;
		});
	}

	static SpinWheelEvent.SpinWheelReward Sector(Enums.Reward type, int value, int weight)
	{
		SpinWheelEvent.SpinWheelReward reward = new SpinWheelEvent.SpinWheelReward(type, value);
		// The weight goes into properbility after construction, since the constructor takes only
		// type and value.
		reward.properbility = weight;
		return reward;
	}

	static UnityEngine.UI.Text UIText(string name, GameObject parent, string text = "")
	{
		// The text defaults to the empty string when no text is passed.
		UnityEngine.UI.Text t = Obj(name, parent).AddComponent<UnityEngine.UI.Text>();
		t.text = text;
		return t;
	}

	// A UI button whose click the scene binds to the call.
	static GameObject UIBtn(string name, GameObject parent, UnityAction call)
	{
		GameObject go = Obj(name, parent);
		// The call is added as a listener to the Button's onClick.
		go.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(call);
		return go;
	}
}
