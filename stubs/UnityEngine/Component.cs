// Stand-in for Unity's UnityEngine.Component: a part of a GameObject; lookups go to its GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken;
		internal bool _enabledSent;   // OnEnable sent and OnDisable not yet
		internal bool _started;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return ReferenceEquals(_gameObject, null) ? null : _gameObject.transform; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		internal override string GetName() { return ReferenceEquals(_gameObject, null) ? base.GetName() : _gameObject.name; }
		internal override void SetName(string value)
		{
			if (ReferenceEquals(_gameObject, null))
				base.SetName(value);
			else
				_gameObject.name = value;
		}

		// Whether this component counts as on: its object active in the hierarchy and, for a Behaviour, enabled.
		internal virtual bool IsOn()
		{
			return _gameObject.activeInHierarchy;
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}
	}
}
