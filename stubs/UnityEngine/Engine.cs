// Stand-in for the Unity player loop: scenes, Awake/Start/Update/OnGUI, coroutines, Destroy and
// LoadLevel, cloning; public members here are the host's API for a program that drives the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
			public Coroutine handle;
		}

		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		private static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingLevel;
		internal static int suspend;
		internal static int frameCount;

		// The objects of the running scene, in the order they were made.
		public static IList<GameObject> Objects { get { return objects; } }

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void AddResource(string path, Object asset)
		{
			resources[path] = asset;
		}

		// Makes an asset (a prefab, a loaded asset): built with no Awake, and kept out of the scene.
		public static T MakeAsset<T>(Func<T> make) where T : Object
		{
			int first = objects.Count;
			suspend++;
			try
			{
				T asset = make();
				for (int i = first; i < objects.Count; i++)
					objects[i].asset = true;
				objects.RemoveRange(first, objects.Count - first);
				return asset;
			}
			finally
			{
				suspend--;
			}
		}

		// Destroys every object but those kept with DontDestroyOnLoad, builds the scene whole, then
		// runs Awake on its active objects.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.transform.root.gameObject.keep)
					DestroyNow(go);
			}
			int first = objects.Count;
			suspend++;
			try
			{
				scenes[name]();
			}
			finally
			{
				suspend--;
			}
			Application.loadedLevelName = name;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
			{
				if (go.activeInHierarchy)
					AwakeTree(go);
			}
		}

		// Drops every object, coroutine and pending change, as at a new start.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			routines.Clear();
			destroyQueue.Clear();
			resources.Clear();
			pendingLevel = null;
			frameCount = 0;
			PlayerPrefs.values = null;
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
				Frame();
		}

		// One frame: Start, Update, coroutines, OnGUI, then Destroy and LoadLevel take effect.
		public static void Frame()
		{
			foreach (Component c in Live())
			{
				if (!c.started && c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
				{
					c.started = true;
					Invoke(c, "Start");
				}
			}
			foreach (Component c in Live())
			{
				if (c.started && !c.destroyed && c.gameObject.activeInHierarchy)
					Invoke(c, "Update");
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner == null || (Ready(r) && !Step(r)))
					routines.Remove(r);
			}
			GUI.drawn.Clear();
			foreach (Component c in Live())
			{
				if (c.started && !c.destroyed && c.gameObject.activeInHierarchy)
					Invoke(c, "OnGUI");
			}
			GUI.press = null;
			foreach (Object obj in destroyQueue.ToArray())
				DestroyNow(obj);
			destroyQueue.Clear();
			frameCount++;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		// Enabled components of active objects.
		private static List<Component> Live()
		{
			List<Component> live = new List<Component>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (!(c is Behaviour) || ((Behaviour)c).enabled)
						live.Add(c);
				}
			}
			return live;
		}

		internal static void Awake(Component c)
		{
			if (c.awoken)
				return;
			c.awoken = true;
			Invoke(c, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (suspend > 0 || go.asset)
				return;
			foreach (Component c in go.components.ToArray())
				Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active)
					AwakeTree(child.gameObject);
			}
		}

		// Calls a magic method found by name at any access level, the most derived declaration; an
		// IEnumerator it returns runs as a coroutine. An exception is logged and the frame goes on.
		internal static bool Invoke(Component c, string name)
		{
			Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null)
				return false;
			try
			{
				IEnumerator routine = method.Invoke(c, null) as IEnumerator;
				if (routine != null && c is MonoBehaviour)
					StartCoroutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		// Runs the coroutine to its first yield at once.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body, handle = new Coroutine() };
			if (Step(r))
				routines.Add(r);
			return r.handle;
		}

		private static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			r.frame = frameCount;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			if (wait != null)
				r.until = Time.time + wait.seconds;
			return true;
		}

		// Resumes not before the next frame and the end of a coroutine it yields; a download is waited
		// for, as frames don't sleep.
		private static bool Ready(Routine r)
		{
			if (r.frame == frameCount)
				return false;
			if (r.body.Current is WaitForSeconds)
				return Time.time >= r.until - 0.0001f;
			if (r.body.Current is Coroutine)
				return !routines.Exists(o => o.handle == r.body.Current);
			WWW www = r.body.Current as WWW;
			if (www != null)
				www.Wait();
			return true;
		}

		private static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component part in go.components)
					part.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (c != null)
			{
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		// Instantiate: copies the objects with their components and public fields; references inside
		// the original point at the copy's own objects. Awake runs once all is copied.
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			suspend++;
			try
			{
				copy = CloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
				}
			}
			finally
			{
				suspend--;
			}
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy)
				AwakeTree(copy);
			return map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component part = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(part);
				map[c] = part;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Object mapped;
			if ((object)obj != null)
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			IList list = value as IList;
			if (list == null)
				return value;
			IList copy = list is Array ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (list is Array)
					copy[i] = Remap(list[i], map);
				else
					copy.Add(Remap(list[i], map));
			}
			return copy;
		}
	}
}
