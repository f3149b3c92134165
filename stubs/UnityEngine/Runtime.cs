// Stand-in for the Unity 4.6 player loop: scene graph, life-cycle messages, frame loop, Invoke, coroutines,
// scenes (Application), Resources, Time and Input. The host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static List<Action> nextFrame = new List<Action>();
		static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static int deferAwake;
		static float fixedAccumulator;
		internal static bool BuildingAsset;
		/// <summary>Exceptions thrown by game code during messages, coroutines and invokes (Unity logs them and goes on).</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;

		public static IEnumerable<GameObject> Roots { get { return roots; } }
		public static void OnNextFrame(Action action) { nextFrame.Add(action); }

		/// <summary>Forgets every object, scene, prefab and timer: a fresh player.</summary>
		public static void Reset()
		{
			roots.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear(); nextFrame.Clear(); deferred.Clear(); Errors.Clear();
			Resources.assets.Clear(); Resources.factories.Clear(); Application.scenes.Clear(); Application.pending.Clear();
			deferAwake = 0; fixedAccumulator = 0; QuitRequested = false; BuildingAsset = false;
			Time.Reset(); Input.Reset(); Physics2D.Reset();
		}

		/// <summary>Builds objects without waking them; they wake in order when the outermost batch ends (scene load, Instantiate).</summary>
		public static void Batch(Action build)
		{
			deferAwake++;
			try { build(); }
			finally
			{
				if (--deferAwake == 0)
				{
					while (deferred.Count > 0)
					{
						List<MonoBehaviour> wake = deferred.ToList(); deferred.Clear();
						foreach (MonoBehaviour b in wake) if (!b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
					}
				}
			}
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				foreach (GameObject g in Subtree(c.gameObject)) yield return g;
		}
		internal static IEnumerable<GameObject> AllGameObjects() { return roots.ToList().SelectMany(Subtree); }
		internal static IEnumerable<Object> AllObjects(bool includeInactive)
		{
			foreach (GameObject g in AllGameObjects())
			{
				if (!includeInactive && !g.activeInHierarchy) continue;
				yield return g;
				foreach (Component c in g.components.ToList()) yield return c;
			}
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return AllGameObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		// ---- messages ----
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}
		internal static object Invoke(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return null;
			return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
		/// <summary>Calls a message method if the behaviour has one; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}
		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("[engine] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- life cycle ----
		internal static void Awaken(MonoBehaviour b)
		{
			if (deferAwake > 0) { if (!deferred.Contains(b)) deferred.Add(b); return; }
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}
		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.awoken) { Awaken(b); return; }
			Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}
		internal static void ActivationChanged(IEnumerable<GameObject> subtree, List<GameObject> before)
		{
			foreach (GameObject g in subtree.ToList())
			{
				bool now = g.activeInHierarchy, was = before.Contains(g);
				if (now != was)
				{
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					{
						if (now) { if (!b.awoken) Awaken(b); else if (b.enabled) Call(b, "OnEnable"); }
						else
						{
							if (b.awoken && b.enabled) Call(b, "OnDisable");
							StopCoroutines(b, c => true);
						}
					}
				}
				foreach (Component c in g.components.ToList()) c.RefreshState();
			}
		}

		internal static void QueueDestroy(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				// As Unity: the whole hierarchy gets OnDisable while it is still intact, then it is destroyed.
				if (go.activeInHierarchy)
					foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>()) if (b.awoken && b.enabled) Call(b, "OnDisable");
				DestroyTree(go);
				return;
			}
			Component comp = obj as Component;
			// Destroying a Transform here destroys its whole GameObject, whereas Unity refuses and
			// logs an error.
			if (comp is Transform) { DestroyNow(comp.gameObject); return; }
			if (comp != null) { DestroyComponent(comp, comp.gameObject.activeInHierarchy); comp.gameObject.components.Remove(comp); return; }
			obj.destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Transform c in go.transform.children.ToList()) DestroyTree(c.gameObject);
			foreach (Component c in go.components.ToList()) DestroyComponent(c, false);
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
		}
		static void DestroyComponent(Component c, bool wasActive)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (wasActive && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			if (b != null) { StopCoroutines(b, x => true); invokes.RemoveAll(i => i.owner == b); }
			c.destroyed = true;
			c.RefreshState();
			c.OnEngineDestroy();
		}

		// ---- Invoke ----
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }
		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = b, method = method, time = Time.time + delay, repeat = repeat });
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, method = method };
			if (routine == null) { c.done = true; return c; }
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}
		static void Advance(Coroutine c)
		{
			while (!c.done && c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); break; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				c.waitingFor = w != null ? (object)(Time.time + w.seconds) : y;
				c.waitFrame = Time.frameCount;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}
		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && !c.owner.destroyed && ready(c)) Advance(c);
		}
		static bool ReadyAfterUpdate(Coroutine c)
		{
			object w = c.waitingFor;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
			if (w is float) return Time.time >= (float)w;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return c.waitFrame < Time.frameCount;
		}

		// ---- the frame ----
		/// <summary>Runs one frame of dt seconds (unscaled): Start, FixedUpdate and physics steps, Update, Invoke, coroutines, LateUpdate, end of frame, destroys and scene loads.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			// realtimeSinceStartup advances only by the dt the host passes in, not by the wall
			// clock as in Unity.
			Time.realtimeSinceStartup += dt;
			float scaled = dt * Time.timeScale;
			List<Action> actions = nextFrame.ToList(); nextFrame.Clear();
			foreach (Action a in actions) { try { a(); } catch (Exception e) { Report(e); } }
			Input.BeginFrame();
			RunStarts();

			fixedAccumulator += scaled;
			float frameStart = Time.time;
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.time += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Call(b, "FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				ResumeCoroutines(c => c.waitingFor is WaitForFixedUpdate);
			}
			Time.time = frameStart + scaled;
			Time.deltaTime = scaled;
			Time.timeSinceLevelLoad += scaled;

			Input.DeliverMouse();
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Call(b, "Update");
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				Call(i.owner, i.method);
			}
			ResumeCoroutines(ReadyAfterUpdate);
			foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Call(b, "LateUpdate");
			ResumeCoroutines(c => c.waitingFor is WaitForEndOfFrame);

			foreach (KeyValuePair<Object, float> d in pendingDestroy.Where(d => d.Value <= Time.time).ToList())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			Application.LoadPending();
		}
		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy; }
		static void RunStarts()
		{
			for (int round = 0; round < 10; round++)
			{
				List<MonoBehaviour> fresh = Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList();
				if (fresh.Count == 0) return;
				foreach (MonoBehaviour b in fresh)
				{
					if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		/// <summary>The screen point where a camera that sees the object shows it (the first active camera whose view holds it).</summary>
		public static Vector3 ScreenPointOf(GameObject go)
		{
			Vector3 p = go.transform.position;
			Collider2D col = go.GetComponent<Collider2D>();
			if (col != null) p = col.bounds.center;
			Camera[] cams = Object.FindObjectsOfType<Camera>();
			foreach (Camera cam in cams)
			{
				Vector3 v = cam.WorldToViewportPoint(p);
				if (v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1) return cam.WorldToScreenPoint(p);
			}
			return cams.Length > 0 ? cams[0].WorldToScreenPoint(p) : Vector3.zero;
		}
		/// <summary>Puts the finger down over the object (a touch and the mouse) from the next frame; Release lifts it.</summary>
		public static void Press(GameObject target) { Input.Press(ScreenPointOf(target), target); }
		public static void Release() { Input.Release(); }
		public static void PressKey(KeyCode key) { Input.keysPressed.Add(key); }
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, unscaledTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float timeScale = 1f, fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = realtimeSinceStartup = timeSinceLevelLoad = 0f; timeScale = 1f; frameCount = 0; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static List<string> sceneOrder = new List<string>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<KeyValuePair<string, AsyncOperation>> pending = new List<KeyValuePair<string, AsyncOperation>>();
		static string dataFolder;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static int targetFrameRate = -1;
		/// <summary>
		/// platform is always Android here, whatever the host runs on, whereas Unity reports the
		/// platform the player is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Assets"); } }
		public static string persistentDataPath
		{
			get { if (dataFolder == null) SetPersistentDataPath(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racing-game")); return dataFolder; }
		}
		/// <summary>Host side: where PlayerPrefs and saves live.</summary>
		public static void SetPersistentDataPath(string folder) { System.IO.Directory.CreateDirectory(folder); dataFolder = folder; }

		/// <summary>Host side: a scene's set-up, in build order (Unity would load the scene file).</summary>
		public static void RegisterScene(string name, Action setup)
		{
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
			scenes[name] = setup;
		}
		static string NameOf(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }

		public static void LoadLevel(string name) { Queue(name, null, false); }
		public static void LoadLevel(int index) { Queue(NameOf(index), null, false); }
		public static void LoadLevelAdditive(string name) { Queue(name, null, true); }
		public static void LoadLevelAdditive(int index) { Queue(NameOf(index), null, true); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Queue(name, op, false); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(NameOf(index)); }
		static void Queue(string name, AsyncOperation op, bool additive)
		{
			if (name == null || !scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			pending.Add(new KeyValuePair<string, AsyncOperation>((additive ? "+" : "") + name, op));
		}
		internal static void LoadPending()
		{
			while (pending.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> next = pending[0];
				if (next.Value != null && !next.Value.allowSceneActivation) return;
				pending.RemoveAt(0);
				bool additive = next.Key.StartsWith("+");
				string name = additive ? next.Key.Substring(1) : next.Key;
				if (!additive)
				{
					foreach (GameObject root in Engine.roots.Where(r => !r.keep).ToList()) Engine.DestroyNow(root);
					loadedLevel = sceneOrder.IndexOf(name);
					loadedLevelName = name;
					Time.timeSinceLevelLoad = 0f;
				}
				Engine.Batch(scenes[name]);
				if (next.Value != null) next.Value.loaded = true;
			}
		}

		/// <summary>
		/// Quit only raises Engine.QuitRequested for the host to see, whereas Unity shuts the
		/// player down.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>The addresses OpenURL was asked to open, in order (no browser here).</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		/// <summary>
		/// No file is written here, whereas Unity saves a PNG screenshot.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize = 0) { }
	}

	public static class Resources
	{
		internal static Dictionary<string, Func<Object>> factories = new Dictionary<string, Func<Object>>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host side: a prefab or asset under a Resources path, built the first time it is loaded.</summary>
		public static void Register(string path, Func<Object> build) { factories[path] = build; assets.Remove(path); }

		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && asset) return asset;
			Func<Object> build;
			if (!factories.TryGetValue(path, out build)) return null;
			bool was = Engine.BuildingAsset;
			Engine.BuildingAsset = true;
			try { asset = build(); } finally { Engine.BuildingAsset = was; }
			return assets[path] = asset;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string prefix = path.TrimEnd('/') + "/";
			return factories.Keys.Where(k => k == path || k.StartsWith(prefix)).ToList().Select(Load).Where(o => o != null && type.IsInstanceOfType(o)).ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		/// <summary>
		/// Nothing is unloaded here and the returned operation is already done, whereas Unity frees
		/// unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { loaded = true }; }
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.AllObjects(true).Concat(assets.Values).OfType<T>().ToArray(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323 }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static bool pressRequested, releaseRequested, held, down, up;
		static Vector3 pressPoint;
		static GameObject pressTarget, mouseOver, mouseDownOn;
		static Touch[] current = new Touch[0];

		internal static void Reset() { keysPressed.Clear(); keysDown.Clear(); keysUp.Clear(); pressRequested = releaseRequested = held = down = up = false; current = new Touch[0]; mouseOver = mouseDownOn = pressTarget = null; }
		internal static void Press(Vector3 point, GameObject target) { pressRequested = true; pressPoint = point; pressTarget = target; }
		internal static void Release() { releaseRequested = true; }

		internal static void BeginFrame()
		{
			keysUp = keysDown; keysDown = new HashSet<KeyCode>(keysPressed); keysPressed.Clear();
			down = up = false;
			if (pressRequested) { pressRequested = false; held = down = true; mousePosition = pressPoint; }
			else if (releaseRequested && held) { releaseRequested = false; held = false; up = true; }
			// Only one touch ever exists, and mousePosition changes only on a press, so the touch
			// never moves: the Moved and Canceled phases and a nonzero deltaPosition never occur,
			// unlike Unity.
			if (down) current = new[] { new Touch { position = mousePosition, phase = TouchPhase.Began, tapCount = 1 } };
			else if (held) current = new[] { new Touch { position = mousePosition, phase = TouchPhase.Stationary, tapCount = 1, deltaTime = Time.unscaledDeltaTime } };
			else if (up) current = new[] { new Touch { position = mousePosition, phase = TouchPhase.Ended, tapCount = 1 } };
			else current = new Touch[0];
		}
		/// <summary>OnMouse* messages to the MonoBehaviours of the pressed object, when it has an enabled Collider2D;
		/// a click on an active, enabled, interactable UI Button invokes its onClick.</summary>
		internal static void DeliverMouse()
		{
			// OnMouseOver and OnMouseDrag are never sent, and OnMouseEnter and OnMouseExit come
			// only with the press and the release, whereas Unity tracks the pointer every frame.
			if (down)
			{
				Collider2D col = pressTarget != null && pressTarget.activeInHierarchy ? pressTarget.GetComponent<Collider2D>() : null;
				mouseOver = mouseDownOn = col != null && col.enabled ? pressTarget : null;
				uiButtonDown = pressTarget != null && pressTarget.activeInHierarchy ? pressTarget.GetComponent<UI.Button>() : null;
				Send(mouseOver, "OnMouseEnter");
				Send(mouseDownOn, "OnMouseDown");
			}
			else if (up)
			{
				GameObject was = mouseDownOn;
				mouseDownOn = null;
				Send(was, "OnMouseUp");
				Collider2D col = was != null ? was.GetComponent<Collider2D>() : null;
				if (col != null && col.enabled && was.activeInHierarchy) Send(was, "OnMouseUpAsButton");
				Send(mouseOver, "OnMouseExit");
				mouseOver = null;
				UI.Button button = uiButtonDown;
				uiButtonDown = null;
				if (button != null && button.enabled && button.interactable && button.gameObject.activeInHierarchy) button.onClick.Invoke();
			}
		}
		static UI.Button uiButtonDown;
		static void Send(GameObject go, string message)
		{
			if (go == null) return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) if (b.enabled) Engine.Call(b, message);
		}

		/// <summary>
		/// Only button 0 is ever reported; any other button always gives false here.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key) && !keysUp.Contains(key); }
		/// <summary>
		/// Names are matched to KeyCode member names ignoring case, and an unknown name gives
		/// false, whereas Unity throws; Unity's own key names such as "up" for the arrow keys are
		/// not recognised here.
		/// </summary>
		public static bool GetKeyDown(string name) { KeyCode key; return Enum.TryParse(name, true, out key) && GetKeyDown(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key) && !keysDown.Contains(key); }
	}

	// Sprite bundles are not built here: a WWW of a missing file ends with an error, as in Unity.
	public class WWW : IDisposable
	{
		public string url, error;
		public AssetBundle assetBundle;
		/// <summary>
		/// isDone is always true because the file check runs in the constructor, whereas Unity
		/// loads in the background.
		/// </summary>
		public bool isDone { get { return true; } }
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (!System.IO.File.Exists(path)) error = "Couldn't open file " + path;
			else assetBundle = new AssetBundle();
		}
		public void Dispose() { }
	}
	public class AssetBundle : Object
	{
		/// <summary>
		/// Load always gives null and Contains always gives false in this stub, whereas Unity
		/// returns the named asset and reports whether the bundle holds it.
		/// </summary>
		public Object Load(string name, Type type) { return null; }
		public bool Contains(string name) { return false; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
