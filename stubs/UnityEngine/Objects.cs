// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, with only
// the members that the game's scripts call. Engine.cs holds the little runtime that drives them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>False for a destroyed object, as in the engine.</summary>
		public static implicit operator bool(Object exists) { return exists != null && !exists.destroyed; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool active = true;

		public GameObject(string name = "GameObject") : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			// Every object is built with a RectTransform as its first component, which transform
			// returns; Unity gives a new GameObject a plain Transform.
			Attach(new RectTransform());
			if (inScene)
				Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed)
					return false;
				Transform parent = transform.parent;
				return parent == null ? !prefab : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			active = value;
			if (value && !Engine.building)
				Engine.Awaken(this);
		}

		internal void Attach(Component component)
		{
			component.go = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (!Engine.building)
				Engine.Awaken(this);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.active)
				return;
			foreach (Component c in go.components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		/// <summary>Called on the copy that Instantiate makes, to give it state of its own.</summary>
		internal virtual void OnCopied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
		public static void print(object message) { Debug.Log(message); }

		internal override void OnCopied() { awoken = false; started = false; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// worldPositionStays is ignored and localPosition is left as it was, unlike Unity, which
		/// with true changes the local position to keep the world position.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Detach();
			AttachTo(parent);
		}

		public void SetAsLastSibling()
		{
			Transform parent = parentTransform;
			Detach();
			AttachTo(parent);
		}

		void Detach()
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
		}

		internal void AttachTo(Transform parent)
		{
			parentTransform = parent;
			if (parent != null)
				parent.children.Add(this);
			else if (!gameObject.prefab)
				Engine.roots.Add(gameObject);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		/// <summary>
		/// The rect is always centred and sized by sizeDelta alone, which in Unity holds only for a
		/// centre pivot with anchors at one point.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
