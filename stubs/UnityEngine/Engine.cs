// Stand-in for the Unity engine (not Unity's code): the runtime that the host steps. It keeps the
// scene's objects, calls Awake, Start and Update by name, runs coroutines and Invoke on engine
// time (60 frames a second), loads scenes at the end of a frame and records what the devices did.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		public const int FramesPerSecond = 60;

		/// <summary>The root objects of the active scene, and those kept by DontDestroyOnLoad.</summary>
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static readonly List<string> Played = new List<string>();
		public static readonly List<string> Opened = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested;
		public static TextWriter Log = Console.Error;
		public static float time;
		public static int frame;
		public static int ActiveScene = -1;
		public static string ActiveSceneName = "";

		internal static bool building;
		internal static bool touchOnUI;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float time; }
		class Call { public MonoBehaviour owner; public string method; public float time; public float repeat; }

		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Call> calls = new List<Call>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingScene = -1;

		public static void AddScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Forgets every object, timer and record, as a new start of the player.</summary>
		public static void Reset()
		{
			roots.Clear();
			kept.Clear();
			destroyQueue.Clear();
			routines.Clear();
			calls.Clear();
			Played.Clear();
			Opened.Clear();
			Errors.Clear();
			QuitRequested = false;
			pendingScene = -1;
			ActiveScene = -1;
			time = 0;
			frame = 0;
			Input.Clear();
		}

		public static void LoadNow(int index)
		{
			foreach (GameObject go in new List<GameObject>(roots))
				if (!kept.Contains(go))
					DestroyNow(go);
			ActiveScene = index;
			ActiveSceneName = scenes[index].Key;
			building = true;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in new List<GameObject>(roots))
				Awaken(go);
		}

		internal static void RequestScene(int index) { pendingScene = index; }

		internal static void RequestScene(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> scene in scenes)
				if (scene.Value.Key == name)
					pendingScene = scene.Key;
		}

		/// <summary>Moves a finished object out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			roots.Remove(go);
			go.prefab = true;
			return go;
		}

		/// <summary>Presses a key, or touches the screen, for the next frame.</summary>
		public static void Press(KeyCode key) { Input.key = key; }

		public static void Touch(bool onUI)
		{
			Input.mouseDown = true;
			touchOnUI = onUI;
		}

		public static void Frame()
		{
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (Alive(b) && !b.started)
				{
					b.started = true;
					// Messages go through Send, which discards the return value, so a Start
					// declared as IEnumerator runs only to its first yield. Unity would start it
					// as a coroutine.
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (Alive(b))
					Send(b, "Update");
			foreach (Routine r in new List<Routine>(routines))
				if (routines.Contains(r) && frame >= r.frame && time >= r.time)
				{
					routines.Remove(r);
					if (Alive(r.owner))
						Resume(r);
				}
			foreach (Call c in new List<Call>(calls))
				if (c.time <= time + 0.0001f)
				{
					calls.Remove(c);
					if (c.owner.destroyed)
						continue;
					if (c.repeat >= 0)
					{
						c.time += c.repeat;
						calls.Add(c);
					}
					Send(c.owner, c.method);
				}
			Input.Clear();
			touchOnUI = false;
			foreach (Object o in destroyQueue)
				DestroyNow(o);
			destroyQueue.Clear();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadNow(index);
			}
			frame++;
			// Time moves by exactly 1/60 of a second per frame; frame 90 gives 1.5. Unity's
			// Time.time instead follows the real duration of each frame.
			time = (float)frame / FramesPerSecond;
		}

		static bool Alive(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in new List<GameObject>(roots))
				foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
					found.Add(b);
			return found;
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
				if (!b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
		}

		/// <summary>Calls a method without arguments by name, private ones too, as Unity's messages do.</summary>
		static void Send(MonoBehaviour target, string method)
		{
			string key = target.GetType().FullName + "." + method;
			MethodInfo info;
			if (!methods.TryGetValue(key, out info))
			{
				for (Type t = target.GetType(); t != null && info == null; t = t.BaseType)
					info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = info;
			}
			if (info == null)
				return;
			try
			{
				info.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		public static void Report(Exception e)
		{
			Errors.Add(e.ToString());
			Log.WriteLine("Exception: " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Resume(new Routine { owner = owner, body = body });
			return new Coroutine();
		}

		static void Resume(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(e);
				return;
			}
			// Only WaitForSeconds delays by time. Any other yielded value, a Coroutine or
			// WaitForEndOfFrame included, resumes on the next frame. Unity instead waits for a
			// yielded coroutine to finish, and for WaitForEndOfFrame resumes at the end of the
			// same frame.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame + 1;
			r.time = wait != null ? time + wait.seconds : 0;
			routines.Add(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			calls.Add(new Call { owner = owner, method = method, time = time + delay, repeat = repeat });
		}

		internal static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject copy = CopyTree(source, null);
			copy.transform.AttachTo(null);
			Awaken(copy);
			if (component == null)
				return copy;
			return copy.components[source.components.IndexOf(component)];
		}

		static GameObject CopyTree(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.active = source.activeSelf;
			RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
			to.localPosition = from.localPosition;
			to.sizeDelta = from.sizeDelta;
			for (int i = 1; i < source.components.Count; i++)
			{
				Component c = (Component)source.components[i].Copy();
				c.OnCopied();
				copy.Attach(c);
			}
			if (parent != null)
				to.AttachTo(parent);
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, to);
			return copy;
		}

		internal static void Destroy(Object obj) { destroyQueue.Add(obj); }

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				obj.destroyed = true;
				Component c = obj as Component;
				if (c != null)
					c.gameObject.components.Remove(c);
				return;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			kept.Remove(go);
			MarkDestroyed(go);
			routines.RemoveAll(r => r.owner.destroyed);
			calls.RemoveAll(c => c.owner.destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			kept.Add(go);
		}

		/// <summary>Assets/ of the project: found upward from the program's folder.</summary>
		internal static string FindAssets()
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources")))
						return Path.Combine(dir.FullName, "Assets");
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}
	}
}
