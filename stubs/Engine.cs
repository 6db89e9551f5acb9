// Stand-in for the Unity engine's own loop, for the example and the tests: runs frames, builds the
// scene a level name asks for, holds the prefabs and makes the contacts that physics would report.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// What builds each level's scene, and the prefabs that Resources.Load hands out by path.
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, GameObject>> doomed = new List<KeyValuePair<float, GameObject>>();
		internal static string level;
		internal static int frame;

		// Takes an object out of the scene: no Start or Update, not found by Find, until instantiated.
		public static GameObject Prefab(GameObject go)
		{
			roots.Remove(go);
			return go;
		}

		// The argument of a contact with other: a Collider2D for a trigger, else a Collision2D.
		public static object Contact(string message, GameObject other)
		{
			return message.StartsWith("OnTrigger") ? other.GetComponent<Collider2D>() : (object)new Collision2D(other);
		}

		// The active objects of the scene, parents before their children.
		public static IEnumerable<GameObject> Active()
		{
			return roots.ToArray().SelectMany(Walk);
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			if (!go.activeSelf || go.destroyed) return Enumerable.Empty<GameObject>();
			return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Walk(t.gameObject)));
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			List<MonoBehaviour> scripts = Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scripts)
				if (!b.started && Live(b))
				{
					b.started = true;
					Run(b, "Start");
				}
			foreach (MonoBehaviour b in scripts)
				if (Live(b)) Run(b, "Update");
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.owner.destroyed) c.done = true;
				else if (c.Ready())
				{
					c.done = true;
					Call(c.Step);
				}
				if (c.done) routines.Remove(c);
			}
			foreach (var d in doomed.ToArray())
				if (d.Key <= Time.time)
				{
					doomed.Remove(d);
					Kill(d.Value);
				}
			if (level != null)
			{
				foreach (GameObject go in roots.ToArray())
					if (!go.kept) Kill(go);
				string name = level;
				level = null;
				Levels[name]();
			}
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

		static void Run(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) Call(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
		}

		// A script's exception is printed with its stack and the frame goes on.
		static void Call(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.Log(e); }
		}

		internal static void Destroy(GameObject go, float t)
		{
			doomed.Add(new KeyValuePair<float, GameObject>(Time.time + t, go));
		}

		static void Kill(GameObject go)
		{
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			else roots.Remove(go);
			Mark(go);
		}

		static void Mark(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) Mark(t.gameObject);
		}

		// Copies an object with its children, components and active flags into the scene.
		internal static Object Copy(Object original)
		{
			GameObject source = Object.Holder(original);
			GameObject copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = source.transform.position;
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name, parent == null);
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.local = source.transform.local;
			foreach (Component c in source.components.Skip(1))
			{
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}
	}
}
