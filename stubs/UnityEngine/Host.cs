// Stand-in for the Unity engine (UnityEngine), not the engine itself: the host's side. The example and the
// tests register scenes and assets, queue touches and keys, run frames, answer the network and reset it all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The host's frame step in seconds; Time.deltaTime is this times Time.timeScale.</summary>
		public const float Step = 0.02f;

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static double time;
		internal static int pendingLevel = -1;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal static int FrameCount;
		public static readonly List<string> Logs = new List<string>();
		/// <summary>Exceptions thrown by the scripts: logged, and the frame goes on, as in Unity.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>What GUI.DrawTexture drew in the last OnGUI phase.</summary>
		public static readonly List<Texture> Drawn = new List<Texture>();
		/// <summary>Stands in for the servers: gets a WWW request's url, returns the body, or null for no answer.</summary>
		public static Func<string, byte[]> Network;
		public static bool QuitRequested { get; internal set; }
		public static bool EchoLog = true;
		/// <summary>Raised by Reset, so that stand-ins clear what they keep.</summary>
		public static event Action Resetting;

		public static void Reset()
		{
			foreach (GameObject g in all.ToArray()) Kill(g);
			destroyQueue.Clear();
			assets.Clear();
			scenes.Clear();
			Physics.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Logs.Clear();
			Errors.Clear();
			Drawn.Clear();
			Network = null;
			QuitRequested = false;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			time = 0;
			FrameCount = 0;
			pendingLevel = -1;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Random.Seed(0);
			Screen.width = 1024;
			Screen.height = 768;
			Screen.orientation = ScreenOrientation.Portrait;
			Resetting?.Invoke();
		}

		/// <summary>Adds a scene to the build list; build makes its objects in code.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Registers an asset for Resources.Load; a GameObject becomes a prefab, never in the scene.</summary>
		public static void AddAsset(string path, Object asset)
		{
			if (asset is GameObject g) g.asset = true;
			assets[path] = asset;
		}

		/// <summary>Loads a scene now, outside a frame.</summary>
		public static void Load(string scene)
		{
			Application.LoadLevel(scene);
			LoadPending();
		}

		public static void Touch(Vector2 screenPoint) { Input.queued.Add(new Touch { position = screenPoint, phase = TouchPhase.Began }); }
		/// <summary>Touches the middle of a button's GUITexture.</summary>
		public static void Tap(GameObject button) { Touch(button.guiTexture.pixelInset.center); }
		public static void Key(KeyCode key) { Input.queuedKeys.Add(key); }

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		/// <summary>Runs frames for that many seconds of the host's clock.</summary>
		public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / Step - 1e-4)); }

		/// <summary>One frame: Start, FixedUpdate and physics, Update, coroutines, LateUpdate (animators and tweens), OnGUI, then destroys and a level load.</summary>
		public static void Frame()
		{
			FrameCount++;
			Time.deltaTime = Step * Time.timeScale;
			time += Time.deltaTime;
			Input.NextFrame();
			RunStarts();
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			foreach (MonoBehaviour b in Components<MonoBehaviour>())
				foreach (Coroutine c in b.routines.ToArray())
				{
					if (c.done || c.frame == FrameCount || !b.gameObject.activeInHierarchy || !c.Ready()) continue;
					c.Step();
					if (c.done) b.routines.Remove(c);
				}
			Each("LateUpdate");
			Drawn.Clear();
			Each("OnGUI");
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject g) Kill(g);
				else if (o is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					if (c is MonoBehaviour b) b.StopAllCoroutines();
				}
			}
			LoadPending();
		}

		static void LoadPending()
		{
			if (pendingLevel < 0) return;
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject g in all.ToArray())
				if (!g.asset && g.transform.parent == null && !g.keepOnLoad) Kill(g);
			Physics.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			scenes[index].Value();
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b) b.StopAllCoroutines();
			}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			all.Remove(g);
		}

		/// <summary>The components of a type on active scene objects, in creation order.</summary>
		internal static List<T> Components<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject g in all)
				if (g.InScene && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t) list.Add(t);
			return list;
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour b in Components<MonoBehaviour>())
				{
					if (b.started || !b.awoken || !b.enabled || !b.gameObject.activeInHierarchy || b.destroyed) continue;
					b.started = true;
					again = true;
					Send(b, "Start");
				}
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Components<MonoBehaviour>())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		/// <summary>Wakes the scripts of an object tree on its first activation.</summary>
		internal static void Activate(GameObject g)
		{
			if (!g.InScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Awake(c);
			foreach (Transform child in g.transform.children.ToArray()) Activate(child.gameObject);
		}

		internal static void StopRoutines(GameObject g)
		{
			foreach (Component c in g.components) if (c is MonoBehaviour b) b.StopAllCoroutines();
			foreach (Transform child in g.transform.children) StopRoutines(child.gameObject);
		}

		/// <summary>Calls a Unity message or SendMessage target by reflection, whatever its visibility; false when the script has none. A coroutine it starts keeps the method name, for StopCoroutine.</summary>
		internal static bool Send(MonoBehaviour b, string message, object arg = null)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == message && m.GetParameters().Length <= 1) { method = m; break; }
				messages[key] = method;
			}
			if (method == null) return false;
			try
			{
				object result = method.Invoke(b, method.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine) b.StartCoroutine(routine).method = message;
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException);
			}
			return true;
		}

		internal static void Error(Exception e)
		{
			Errors.Add(e.ToString());
			Console.Error.WriteLine("[error] " + e);
		}

		/// <summary>Copies an object tree with its components' field values, named "X(Clone)", and wakes it.</summary>
		internal static Object Instantiate(Object original, Vector3 position, bool place)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.local = place ? position : source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			Activate(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { active = source.active, tag = source.tag };
			copy.transform.local = source.transform.local;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.go = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Clone(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value = f.GetValue(from);
					if (value is Array array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object o && map.TryGetValue(o, out Object mapped)) copy.SetValue(mapped, i);
						value = copy;
					}
					else if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
					f.SetValue(to, value);
				}
		}
	}
}
