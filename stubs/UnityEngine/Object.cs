// Stand-in for Unity's UnityEngine.Object: a named, numbered object that compares equal to null once destroyed.
using System;

namespace UnityEngine
{
	public class Object
	{
		private static int _nextInstanceId;

		private readonly int _instanceId;
		private string _name = string.Empty;
		internal bool _destroyed;
		internal bool _isAsset;   // loaded by Resources: a template, not a live object

		public Object()
		{
			_instanceId = ++_nextInstanceId;
			World.Register(this);
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return _name; }
		internal virtual void SetName(string value) { _name = value ?? string.Empty; }

		public int GetInstanceID()
		{
			return _instanceId;
		}

		// ---- null semantics: a destroyed object equals null, as in Unity ----

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// ---- Destroy ----

		// Inside a frame the object goes at the end of the frame; between frames (the host calling) at once.
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			World.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target))
				return;
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.transform.root.gameObject._dontDestroyOnLoad = true;
		}

		// ---- Instantiate: a live deep copy ----

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}
	}
}
