// Stand-in for the Unity engine (UnityEngine), written for this project: only the members that the
// game's scripts call. There is no renderer, physics or audio device; Engine.cs runs the frames.
// PlayerPrefs are kept in prefs.txt beside the running program (under bin/): the reset panel, or
// deleting that file, starts the game afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null) return ((object)a == null || a.destroyed) && ((object)b == null || b.destroyed);
			return (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Copy(original); }

		/// <summary>
		/// The rotation argument is ignored in this stub; Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Copy(original);
			Holder(copy).transform.position = position;
			return copy;
		}

		/// <summary>
		/// Only GameObjects can be destroyed in this stub: a component fails the cast with
		/// InvalidCastException, where Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy((GameObject)obj, t); }

		public static void DontDestroyOnLoad(Object target) { Holder(target).kept = true; }

		// The object itself, or the object that a component is on.
		internal static GameObject Holder(Object obj) { return (obj as GameObject) ?? ((Component)obj).gameObject; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Active())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public int layer;
		public readonly Transform transform;
		internal bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelf) return false;
				return true;
			}
		}

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		/// <summary>
		/// Unity calls a new script's Awake at once; this stub never calls Awake, and Start waits
		/// for the next Engine.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method on every script of the object, private ones too, if the object is active.
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (m == null || m.GetParameters().Length > 1) continue;
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
				received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only; "A/B" walks down from an object named A.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.Active())
			{
				if (go.name != parts[0]) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Child(parts[i], true);
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	// Positions only: rotation stays the identity, so right is always +x.
	public class Transform : Component, IEnumerable
	{
		internal Vector3 local;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation;
		public Transform parent { get; private set; }
		public Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public Vector3 position
		{
			get { return parent == null ? local : parent.position + local; }
			set { local = parent == null ? value : value - parent.position; }
		}

		public void Translate(Vector3 translation) { local = local + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
			parent = p;
			if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
			if (worldPositionStays) position = world;
		}

		// Inactive children too.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				if (t != null) t = t.Child(part, false);
			return t;
		}

		internal Transform Child(string name, bool activeOnly)
		{
			foreach (Transform c in children)
				if (c.name == name && (!activeOnly || c.gameObject.activeSelf)) return c;
			return null;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
		}

		// Runs at once up to the first yield; Engine.Frame resumes it.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine, this);
			c.Step();
			if (!c.done) Engine.routines.Add(c);
			return c;
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}
	}

	public sealed class Coroutine
	{
		readonly IEnumerator routine;
		internal readonly MonoBehaviour owner;
		internal bool done;
		object wait;
		int frame;
		float until;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner) { this.routine = routine; this.owner = owner; }

		internal void Step()
		{
			frame = Engine.frame;
			done = !routine.MoveNext();
			wait = done ? null : routine.Current;
			if (wait is WaitForSeconds w) until = Time.time + w.seconds;
		}

		internal bool Ready()
		{
			if (wait is Coroutine c) return c.done;
			if (wait is WaitForSeconds) return Time.time >= until;
			return Engine.frame > frame;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion { }

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		// The upper bound is excluded.
		public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in prefs.txt beside the running program, one line a key: its kind, name and value.
	public static class PlayerPrefs
	{
		static readonly string file = System.IO.Path.Combine(AppContext.BaseDirectory, "prefs.txt");
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, object>();
			if (!System.IO.File.Exists(file)) return prefs;
			foreach (string line in System.IO.File.ReadAllLines(file))
			{
				string[] f = line.Split('\t', 3);
				if (f.Length == 3) prefs[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[2];
			}
			return prefs;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs) lines.Add((p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value);
			System.IO.File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) { return Prefs().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Prefs()[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs()[key] = value; Save(); }
		public static void DeleteAll() { Prefs().Clear(); Save(); }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };
		/// <summary>
		/// A fixed table in this stub; Unity reads the layer names from the project's tag and layer
		/// settings.
		/// </summary>
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.level = name; }
		/// <summary>
		/// Prints the address in this stub instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.Prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			// An unknown path gives a fresh empty prefab named after its last part in this stub,
			// where Unity returns null.
			return Engine.Prefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
		}
	}

	public class Renderer : Component { public bool enabled = true; }

	public class Animator : Component
	{
		public bool enabled = true;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	public class Collider2D : Component { public bool enabled = true; }
	public class BoxCollider2D : Collider2D { }
	public class Rigidbody2D : Component { public float gravityScale = 1f; }

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Canvas : Component { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	// Keeps what is playing; there is no sound device.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		float started;
		public bool isPlaying { get; private set; }
		public float time { get { return isPlaying ? Time.time - started : 0f; } }
		public void Play() { isPlaying = clip != null; started = Time.time; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing in this stub; Unity plays the clip once, scaled by volumeScale, without
		/// changing clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class AndroidJavaObject { }
	public class AndroidJavaClass : AndroidJavaObject { }
}
