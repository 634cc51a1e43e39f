// Stand-in for the Unity player loop, the host's part of Unity (Engine), and for Time, Application,
// Input and KeyCode: levels, frames of simulated game time (0.02 s each, so runs repeat exactly),
// the scripts' Awake, Start, FixedUpdate, Update and OnGUI, keys. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly List<GameObject> kept = new List<GameObject>();
		internal static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		internal static int holdAwake;
		internal static int pendingLevel = -1;
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool justLoaded;

		// The player registers its levels in order: level 0 first.
		public static void AddLevel (string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Reset () {
			roots.Clear(); destroyed.Clear(); kept.Clear(); awakeQueue.Clear(); levels.Clear();
			holdAwake = 0; pendingLevel = -1;
			Time.time = Time.timeSinceLevelLoad = 0; Time.timeScale = 1;
			Input.Clear(); Microphone.End(null); PlayerPrefs.values = null; Random.seed = 0; Screen.sleep = -2;
		}

		public static void Start () { Load(0); }

		public static void Key (KeyCode key, bool down) { (down ? Input.nextDown : Input.nextUp).Add(key); }

		public static void Run (float seconds) {
			for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Frame();
		}

		public static void Frame () {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			if (justLoaded) justLoaded = false; else Time.timeSinceLevelLoad += Time.deltaTime;
			Input.NextFrame();
			Microphone.Tick();
			// Objects made during the frame are not started, so one list of the frame's components serves every pass.
			List<Component> all = Components();
			foreach (Component c in all) if (c is AudioSource) ((AudioSource)c).Advance(Time.deltaTime);
			foreach (Component c in all)
				if (c is MonoBehaviour && !((MonoBehaviour)c).started) {
					((MonoBehaviour)c).started = true;
					Call(c, "Start");
				}
			// Each pass runs once per frame here; Unity may run FixedUpdate none or several times
			// per frame and OnGUI several times, once per GUI event.
			foreach (string pass in new[] { "FixedUpdate", "Update", "OnGUI" })
				foreach (Component c in all)
					if (c is MonoBehaviour && ((MonoBehaviour)c).started && c.gameObject.activeInHierarchy) Call(c, pass);
			foreach (GameObject g in destroyed) {
				g.transform.parent = null;
				roots.Remove(g);
			}
			destroyed.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		static void Load (int level) {
			pendingLevel = -1;
			// Dropped objects get no OnDisable or OnDestroy here, where Unity calls both.
			roots.RemoveAll(g => !kept.Contains(g));
			holdAwake++;
			levels[level].Value();
			holdAwake--;
			Application.loadedLevelName = levels[level].Key;
			Time.timeSinceLevelLoad = 0;
			justLoaded = true;
			Console.WriteLine("[level " + level + "] " + levels[level].Key);
			FlushAwake();
		}

		internal static void FlushAwake () {
			if (holdAwake > 0) return;
			MonoBehaviour[] queue = awakeQueue.ToArray();
			awakeQueue.Clear();
			foreach (MonoBehaviour s in queue) Call(s, "Awake");
		}

		static List<Component> Components () {
			List<Component> list = new List<Component>();
			foreach (GameObject g in roots.ToArray()) Collect(g.transform, list);
			return list;
		}

		static void Collect (Transform t, List<Component> list) {
			if (!t.gameObject.activeSelf) return;
			list.AddRange(t.gameObject.components);
			foreach (Transform child in t.children.ToArray()) Collect(child, list);
		}

		static void Call (Component c, string name) {
			MethodInfo m;
			if (!methods.TryGetValue((c.GetType(), name), out m))
				methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (m != null) Call(c, m, null);
		}

		// A script's exception is printed and the frame goes on, as in Unity.
		internal static void Call (Component c, MethodInfo m, object[] args) {
			try {
				m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// At the end of the frame: every root object not kept is destroyed and the level is built.
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
	}

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }

		internal static void NextFrame () {
			down = nextDown; up = nextUp;
			nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
		}

		internal static void Clear () { NextFrame(); NextFrame(); }
	}

	/// <summary>
	/// Only None and the letters exist here, with Unity's values; Unity's KeyCode has many more
	/// keys.
	/// </summary>
	public enum KeyCode { None = 0, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
}
