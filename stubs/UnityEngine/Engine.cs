// Stand-in for the Unity engine's services (Time, Input, Debug, PlayerPrefs, Resources, Screen,
// Application, Handheld) and the host calls that play the editor's and the player's part.
// Written from what the game's scripts call; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, scaled by timeScale. Unity measures the real time
		/// each frame takes.
		/// </summary>
		public const float FrameTime = 0.02f;
		public static float timeScale = 1f;
		public static float deltaTime => FrameTime * timeScale;
		public static float fixedDeltaTime => FrameTime;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }
		internal static void BeginFrame() { frameCount++; time += deltaTime; unscaledTime += FrameTime; }
		internal static void Clear() { timeScale = 1f; time = 0f; unscaledTime = 0f; frameCount = 0; }
	}

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Vector3 mousePosition { get; internal set; }
		static bool pressPending, releasePending, down, up;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		internal static void Press(Vector3 screen) { mousePosition = screen; pressPending = true; }
		internal static void Release() => releasePending = true;
		internal static void BeginFrame() { down = pressPending; up = releasePending; pressPending = releasePending = false; }
		internal static void Clear() { pressPending = releasePending = down = up = false; mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		static void Write(string line) { Host.Logs.Add(line); Console.WriteLine(line); }
		public static void Log(object message) => Write(message?.ToString());
		public static void LogError(object message) => Write("Error: " + message);
	}

	/// <summary>In memory; the host loads and saves them in a file.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value ?? "";
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Resources
	{
		/// <summary>The asset that the host registered under that name, or null.</summary>
		public static Object Load(string path) => World.resources.TryGetValue(path, out Object o) ? o : null;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 720 by 1280 here. Unity reports the real display size.
		/// </summary>
		public static int width => 720;
		public static int height => 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static bool runInBackground;
		/// <summary>
		/// This only writes the URL to the log. Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
	}

	public static class Handheld
	{
		/// <summary>
		/// This does nothing. Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { }
	}

	/// <summary>
	/// The host's side of the stand-in, for the example program and the tests: build and clear the
	/// scene, register prefabs and resources, run frames, touch the screen.
	/// </summary>
	public static class Host
	{
		public static readonly List<string> Logs = new List<string>();

		public static void Reset() { World.Clear(); Logs.Clear(); }
		public static GameObject Prefab(string name) => new GameObject(name) { isTemplate = true };
		public static void RegisterResource(string name, Object asset) => World.resources[name] = asset;
		public static Sprite BlankSprite(string name) => new Sprite { name = name };
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
		public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds / Time.FrameTime));

		public static void Press(Vector2 world) => Input.Press(Camera.main.WorldToScreenPoint(world));
		public static void Move(Vector2 world) => Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		public static void Release() => Input.Release();

		public static IEnumerable<GameObject> SceneObjects(bool includeInactive) =>
			World.objects.Where(g => g.InScene && (includeInactive || g.activeInHierarchy)).ToList();
		public static GameObject FindObject(string name) => SceneObjects(true).FirstOrDefault(g => g.name == name);
		public static T FindComponent<T>() where T : Component => (T)FindComponent(typeof(T));
		public static Component FindComponent(Type t) =>
			SceneObjects(true).Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null);

		/// <summary>One line a key: key, type (i, f or s), value, separated by tabs.</summary>
		public static void LoadPrefs(string path)
		{
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t', 3);
				if (p.Length < 3) continue;
				PlayerPrefs.values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
			}
		}
		public static void SavePrefs(string path) =>
			File.WriteAllLines(path, PlayerPrefs.values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
				(kv.Value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
	}
}
