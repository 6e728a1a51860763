// Stand-in for Unity's UnityEngine.GameObject: a named, tagged holder of components in a Transform tree; no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _live;                  // false for a prefab loaded by Resources (gets no messages)
		internal bool _dontDestroyOnLoad;
		private readonly Transform _transform;
		private string _tag = "Untagged";

		public GameObject() : this("New Game Object", true)
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			if (live)
				World.AddLive(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public string tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		// ---- active state ----

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; !ReferenceEquals(t, null); t = t._parent)
				{
					if (!t._gameObject._activeSelf)
						return false;
				}
				return true;
			}
		}

		// Unity 4's old property: reads whether the object is active in the hierarchy, sets its own state.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			World.RefreshTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetOwnStateRecursively(_transform, state);
			World.RefreshTree(this);
		}

		private static void SetOwnStateRecursively(Transform t, bool state)
		{
			t._gameObject._activeSelf = state;
			foreach (Transform child in t._children)
				SetOwnStateRecursively(child, state);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentSilently(componentType);
			if (_live)
				World.RefreshComponent(c);
			return c;
		}

		// Adds without messages (prefab building, Instantiate's copying).
		internal Component AddComponentSilently(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c._gameObject = this;
			_components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		// Depth first, self included, only on active objects (as in Unity 4).
		public T GetComponentInChildren<T>()
		{
			if (activeInHierarchy)
			{
				T found = GetComponent<T>();
				if (found != null)
					return found;
			}
			foreach (Transform child in _transform._children)
			{
				T found = child._gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
			{
				if (c is T)
					list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		// ---- lookup over the live objects ----

		// An active live object by name, or by path "a/b" ("/a/b" = from a root object).
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (GameObject go in World._live.ToArray())
			{
				if (go._destroyed || go.name != parts[0])
					continue;
				if (fromRoot && !ReferenceEquals(go._transform._parent, null))
					continue;
				GameObject target = go;
				if (rest.Length > 0)
				{
					Transform t = go._transform.Find(rest);
					if (ReferenceEquals(t, null))
						continue;
					target = t._gameObject;
				}
				if (target.activeInHierarchy)
					return target;
			}
			return null;
		}
	}
}
