// Stand-in for the game engine's player loop. Engine is this stand-in's own small API for the
// host: scenes, the asset loader, input and one call per frame; the rest mirrors the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;
		public static Func<string, Object> Loader;
		public static Action<string> Log = Console.WriteLine;
		public static event Action<string> LevelLoaded;
		public static Action BeforeFrame;
		public static Vector3 Acceleration;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static Touch[] touches = new Touch[0];
		internal static HashSet<string> keysDown = new HashSet<string>(), keysNext = new HashSet<string>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<string> sceneOrder = new List<string>();
		internal static string pendingLevel;
		internal static int loadedLevel;
		static List<Component> toAwake = new List<Component>();
		static HashSet<long> contacts = new HashSet<long>();
		static float fixedTime;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}
		public static void SetTouches(params Touch[] t) { touches = t; }

		/// <summary>Runs make as an asset's builder (a prefab): what it creates stays out of the scene.</summary>
		public static T Asset<T>(Func<T> make)
		{
			int n = objects.Count;
			bool was = building;
			building = true;
			try { return make(); } finally { building = was; objects.RemoveRange(n, objects.Count - n); }
		}
		public static void PressKey(string key) { keysNext.Add(key); }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyTree();
			objects.Clear(); toAwake.Clear(); contacts.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; Time.frameCount = 0; fixedTime = 0;
			touches = new Touch[0]; keysDown.Clear(); keysNext.Clear();
			Acceleration = Vector3.zero;
			pendingLevel = null; building = false;
			iPhoneKeyboard.current = null;
		}

		/// <summary>Unloads every object and builds the named scene now; Awake follows the build.</summary>
		internal static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("no scene " + name);
			foreach (GameObject go in objects.ToArray()) go.DestroyTree();
			contacts.Clear();
			loadedLevel = sceneOrder.IndexOf(name);
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject go in objects.ToArray()) if (go.activeSelf) go.AwakeTree();
			if (LevelLoaded != null) LevelLoaded(name);
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken || !(c is MonoBehaviour)) return;
			c.awoken = true;
			((MonoBehaviour)c).Call("Awake");
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeSelf && mb.enabled; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) list.Add(mb);
				}
			return list;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.started) mb.Call(message);
		}

		public static void Frame()
		{
			if (BeforeFrame != null) BeforeFrame();
			keysDown = keysNext; keysNext = new HashSet<string>();
			// Every frame advances time by the fixed FrameTime times timeScale, e.g. 1/30 s at
			// scale 1 and 1/60 s at 0.5; Unity measures the real time since the previous frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && !mb.started) {
					Awaken(mb);
					mb.started = true;
					mb.Call("Start");
				}
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				Triggers();
			}
			Each("Update");
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.destroyed) continue;
				foreach (MonoBehaviour.Invocation inv in mb.invokes.ToArray())
					while (inv.at <= Time.time && mb.invokes.Contains(inv)) {
						if (inv.repeat > 0) inv.at += inv.repeat; else mb.invokes.Remove(inv);
						mb.Call(inv.method);
					}
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (!c.done && c.frame < Time.frameCount && c.wakeAt <= Time.time) Step(c);
			}
			Each("LateUpdate");
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) if (!mb.destroyed) mb.Call("OnApplicationQuit");
		}

		/// <summary>Runs a coroutine to its next yield.</summary>
		internal static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			if (c.routine.MoveNext()) {
				// Only WaitForSeconds delays a coroutine here; any other yielded value, including
				// a nested coroutine, resumes it on the next frame, whereas Unity waits for that
				// coroutine or instruction to finish.
				WaitForSeconds w = c.routine.Current as WaitForSeconds;
				if (w != null) c.wakeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
		}

		static void Triggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components) { Collider col = c as Collider; if (col != null && col.enabled) colliders.Add(col); }
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					// Any two enabled colliders on different objects whose world boxes overlap
					// count as touching; Unity sends trigger messages only when one collider is a
					// trigger and a Rigidbody is involved.
					if (colliders[i].gameObject == colliders[j].gameObject || !colliders[i].bounds.Intersects(colliders[j].bounds)) continue;
					long key = Key(colliders[i], colliders[j]);
					now.Add(key);
					if (!contacts.Contains(key)) entered.Add(new Collider[] { colliders[i], colliders[j] });
				}
			List<Collider[]> exited = new List<Collider[]>();
			foreach (long key in contacts)
				if (!now.Contains(key)) {
					Collider a = Collider.byId.ContainsKey((int)(key >> 32)) ? Collider.byId[(int)(key >> 32)] : null;
					Collider b = Collider.byId.ContainsKey((int)key) ? Collider.byId[(int)key] : null;
					if (a && b) exited.Add(new Collider[] { a, b });
				}
			contacts = now;
			foreach (Collider[] p in entered) { Send(p[0], p[1], "OnTriggerEnter"); }
			foreach (Collider[] p in exited) { Send(p[0], p[1], "OnTriggerExit"); }
		}
		static long Key(Collider a, Collider b)
		{
			int x = Math.Min(a.id, b.id), y = Math.Max(a.id, b.id);
			return ((long)x << 32) | (uint)y;
		}
		static void Send(Collider a, Collider b, string message)
		{
			foreach (Component c in a.gameObject.components.ToArray()) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && Live(mb)) mb.Call(message, b); }
			foreach (Component c in b.gameObject.components.ToArray()) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && Live(mb)) mb.Call(message, a); }
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			return methods[key] = m;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = Engine.sceneOrder[index]; }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void Break() { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory and Engine.Reset clears them; Unity's PlayerPrefs are saved to
		/// disk and survive between runs.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T def) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>The stand-in's own: every key and value, for the host.</summary>
		public static IDictionary<string, object> All { get { return prefs; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Loader == null ? null : Engine.Loader(path); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// The result never reaches max, since NextDouble is below 1; Unity's float Range can
		/// return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 480 by 320 pixels here, whatever the window, unlike Unity, which
		/// reports the real resolution.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 320; } }
	}
}
