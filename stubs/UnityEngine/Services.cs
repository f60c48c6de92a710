// Stand-in for the Unity engine (UnityEngine), not the engine itself: time, input, scenes, saved prefs,
// resources, the network, the log, random numbers, the screen and the immediate-mode GUI, kept plain.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		/// <summary>The host's frame step times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, P, R }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Touches and keys the host queued, for one frame only.</summary>
	public static class Input
	{
		internal static List<Touch> queued = new List<Touch>(), current = new List<Touch>();
		internal static List<KeyCode> queuedKeys = new List<KeyCode>(), keys = new List<KeyCode>();

		internal static void NextFrame()
		{
			current = queued;
			queued = new List<Touch>();
			keys = queuedKeys;
			queuedKeys = new List<KeyCode>();
		}

		internal static void Clear()
		{
			queued.Clear();
			queuedKeys.Clear();
			NextFrame();
		}

		public static int touchCount { get { return current.Count; } }
		public static Touch[] touches { get { return current.ToArray(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(string name) { return keys.Exists(k => k.ToString().ToLowerInvariant() == name); }
	}

	/// <summary>Scenes are the host's list (Host.AddScene); a load happens at the end of the frame.</summary>
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return Host.scenes.Count; } }
		public static bool isLoadingLevel { get { return Host.pendingLevel >= 0; } }

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Host.scenes.Count) Host.pendingLevel = index;
			else Debug.Log("Level " + index + " couldn't be loaded because it is not in the scene list.");
		}

		public static void LoadLevel(string name)
		{
			int index = Host.scenes.FindIndex(s => s.Key == name);
			if (index >= 0) Host.pendingLevel = index;
			else Debug.Log("Level '" + name + "' couldn't be loaded because it is not in the scene list.");
		}

		public static void Quit() { Host.QuitRequested = true; }
	}

	/// <summary>Int and string keys, in memory for the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	/// <summary>Assets the host registered; anything else is a blank placeholder (missing art).</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type)
		{
			if (Host.assets.TryGetValue(path, out Object asset) && (type == null || type.IsInstanceOfType(asset))) return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object blank;
			if (type == typeof(AudioClip) || (type == null && path.StartsWith("Sound/"))) blank = new AudioClip { name = name };
			else if (type == typeof(Texture2D) || type == typeof(Texture) || (type == null && path.StartsWith("Images/"))) blank = new Texture2D(0, 0) { name = name };
			else blank = new GameObject(name);
			Host.AddAsset(path, blank);
			return blank;
		}
	}

	/// <summary>A request handed to Host.Network, which stands in for the server; done at once.</summary>
	public class WWW
	{
		readonly byte[] body;
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			this.url = url;
			body = Host.Network == null ? null : Host.Network(url);
			if (body == null) error = "Couldn't resolve host: no answer for " + url;
		}

		public string text { get { return body == null ? "" : Encoding.UTF8.GetString(body); } }
		/// <summary>Made from the answer: a PNG gives a texture of the size its header says; anything else the 8x8 "?" error texture.</summary>
		public Texture2D texture
		{
			get
			{
				bool png = body != null && body.Length >= 24 && body.AsSpan(0, 8).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
				return png ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(body.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(body.AsSpan(20))) : new Texture2D(8, 8);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Logs.Add(message + "");
			if (Host.EchoLog) Console.WriteLine("[log] " + message);
		}
	}

	/// <summary>Seeded on Host.Reset, so runs repeat.</summary>
	public static class Random
	{
		static System.Random random = new System.Random(0);

		internal static void Seed(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static ScreenOrientation orientation { get; set; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyle { }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Host.Drawn.Add(image); }
	}
}
