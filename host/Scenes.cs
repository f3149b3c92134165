// The scene set-ups and prefabs Unity would load from its scene and prefab files: only the objects, tags,
// components and field values the scripts look up or bind; art is blank.
using UnityEngine;

public static partial class Scenes
{
	public const string CurtainPanelPrefab = "Prefabs/Curtain Panel";

	/// <summary>The scenes in build order (Enums.Scene) and the prefabs.</summary>
	public static void Register()
	{
		Application.RegisterScene("SplashScene", SplashScene);
		Application.RegisterScene("MenuScene", MenuScene);
		Application.RegisterScene("InitScene", InitScene);
		Application.RegisterScene("PreloaderScene", PreloaderScene);
		// Set-ups not written yet are empty: partial methods without a body.
		Application.RegisterScene("GameScene", () => GameScene());
		Application.RegisterScene("DailyScene", () => DailyScene());
		Application.RegisterScene("SpinWheelScene", () => SpinWheelScene());
		Application.RegisterScene("CutScene", () => CutScene());
		Resources.Register(CurtainPanelPrefab, Curtain);
		RegisterMenuPrefabs();
		RegisterMenuProgressPrefabs();
		RegisterRacePrefabs();
		RegisterBossEndlessPrefabs();
		RegisterSpinDailyPrefabs();
	}

	static partial void GameScene();
	static partial void DailyScene();
	static partial void SpinWheelScene();
	static partial void CutScene();
	// What the boss, endless, prologue and ghost jobs add to the GameScene set-up (called at its end).
	static partial void GameSceneExtras();
	// What the menu's progress jobs add to the MenuScene set-up (called at its end).
	static partial void MenuProgress(UIManagerMenu m, GameObject ui);
	static partial void RegisterMenuPrefabs();
	static partial void RegisterMenuProgressPrefabs();
	static partial void RegisterRacePrefabs();
	static partial void RegisterBossEndlessPrefabs();
	static partial void RegisterSpinDailyPrefabs();

	// SplashScreen shows its images one after another, then lets the MenuScene it loads activate.
	static void SplashScene()
	{
		GameObject splash = Obj("Splash Screen");
		splash.AddComponent<SplashScreen>().SplashImages = new[] { SpriteObj("Splash Image 1", splash), SpriteObj("Splash Image 2", splash) };
	}

	// Loaded additively by MenuInit on a cold start; God keeps itself (and VkSDKInit) across scenes.
	static void InitScene()
	{
		GameObject god = Obj("God");
		god.AddComponent<God>();
		god.AddComponent<VkSDKInit>();
		FontManager fonts = Obj("Font Manager").AddComponent<FontManager>();
		fonts.DefaultFont = new Font();
		fonts.languageFonts = new FontManager.languageFont[0];
	}

	static void PreloaderScene()
	{
		Obj("Preloader").AddComponent<Preloader>();
	}

	// ---- plain building blocks ----

	static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject SpriteObj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, null, active);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static Translatable Translated(string name, GameObject parent, string key = "")
	{
		Translatable t = Text(name, parent).gameObject.AddComponent<Translatable>();
		if (key != "") t.Key = key;
		return t;
	}

	// A button: its sprite, the collider clicks come through, Button, the tag that picks its action and a label.
	static GameObject Btn(string name, GameObject parent, string tag, string label = null) { return Btn<Button>(name, parent, tag, label); }

	// The same with another handler (InGameButton in races).
	static GameObject Btn<T>(string name, GameObject parent, string tag, string label = null) where T : Component
	{
		GameObject go = SpriteObj(name, parent);
		go.tag = tag;
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<T>();
		if (label != null) Text("Label", go, label);
		return go;
	}

	static Sprite[] Sprites(int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = new Sprite();
		return sprites;
	}

	static FMODAsset Sound(string path)
	{
		FMODAsset asset = ScriptableObject.CreateInstance<FMODAsset>();
		asset.path = "event:/" + path;
		return asset;
	}
}
