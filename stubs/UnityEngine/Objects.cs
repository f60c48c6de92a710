// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, the scene tree, components,
// MonoBehaviour messages and coroutines, kept as plain as the game's scripts allow. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, true); }
		public static Object Instantiate(Object original) { return Host.Instantiate(original, Vector3.zero, false); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, asset, keepOnLoad;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { go = this });
			Host.all.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>Prefabs (registered assets and placeholders) are never part of the scene.</summary>
		internal bool InScene { get { return !destroyed && !transform.root.gameObject.asset; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.Activate(this);
			else if (was && !activeInHierarchy) Host.StopRoutines(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			components.Add(c);
			if (InScene && activeInHierarchy) Host.Awake(c);
			return c;
		}

		/// <summary>Calls the method on every script of this object, whatever its visibility.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && Host.Send(b, methodName)) received = true;
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active scene object by name; "A/B" is an object B whose parent is named A.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject g in Host.all)
			{
				if (!g.InScene || !g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
				Transform t = g.transform;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parent;
					if (t == null || t.name != path[i]) break;
				}
				if (i < 0) return g;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.all.FindAll(g => g.InScene && g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Vector3 local;
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Quaternion rotation { get { return Quaternion.identity; } set { } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string name) { return children.Find(c => c.name == name); }
		public void Translate(Vector3 translation) { position = position + translation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Runs the first step at once; the rest in the frames' coroutine phase.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, frame = Host.FrameCount };
			c.Step();
			if (!c.done) routines.Add(c);
			return c;
		}

		/// <summary>Starts the named IEnumerator method as a message is sent; StopCoroutine with the name stops it.</summary>
		public void StartCoroutine(string methodName) { Host.Send(this, methodName); }

		/// <summary>Stops the coroutines started by this method name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines) if (c.method == methodName) c.done = true;
			routines.RemoveAll(c => c.done);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines) c.done = true;
			routines.Clear();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string method;
		internal object waiting;
		internal double resumeAt;
		internal int frame;
		internal bool done;

		/// <summary>null and anything else wait a frame; WaitForSeconds scaled time; WWW and Coroutine until done.</summary>
		internal bool Ready()
		{
			if (waiting is WaitForSeconds) return Host.time >= resumeAt - 1e-6;
			if (waiting is WWW www) return www.isDone;
			if (waiting is Coroutine c) return c.done;
			return true;
		}

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e)
			{
				done = true;
				Host.Error(e);
				return;
			}
			waiting = routine.Current;
			if (waiting is WaitForSeconds w) resumeAt = Host.time + w.seconds;
		}
	}
}
