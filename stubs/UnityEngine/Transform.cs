// Stand-in for Unity's UnityEngine.Transform: a plain object tree. World position = parent's world position + localPosition
// scaled by the parent's lossy scale (parents' rotation is not applied to positions); rotations compose.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		private Vector3 _localPosition = Vector3.zero;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;

		internal Transform()
		{
		}

		// ---- hierarchy ----

		// Setting keeps the world position, rotation and scale, as Unity's parent setter does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (ReferenceEquals(value, _parent))
					return;
				for (Transform p = value; !ReferenceEquals(p, null); p = p._parent)
				{
					if (ReferenceEquals(p, this))
					{
						Debug.LogError("Can't make '" + name + "' a child of itself or of its own child.");
						return;
					}
				}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParentSilently(value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(Divide(worldScale.x, parentScale.x, _localScale.x), Divide(worldScale.y, parentScale.y, _localScale.y), Divide(worldScale.z, parentScale.z, _localScale.z));
				if (!ReferenceEquals(_gameObject, null) && _gameObject._live)
					World.RefreshTree(_gameObject);
			}
		}

		// Re-links without keeping world values or sending messages (prefab building, Instantiate).
		internal void SetParentSilently(Transform newParent)
		{
			if (!ReferenceEquals(_parent, null))
				_parent._children.Remove(this);
			_parent = newParent;
			if (!ReferenceEquals(newParent, null))
				newParent._children.Add(this);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t._parent, null))
					t = t._parent;
				return t;
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// raises its own out-of-bounds exception instead.
		/// </summary>
		public Transform GetChild(int index)
		{
			return _children[index];
		}

		// A child by name, or a descendant by path "a/b".
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform child in current._children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (ReferenceEquals(next, null))
					return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < _children.Count; i++)
				yield return _children[i];
		}

		// ---- position ----

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 position
		{
			get
			{
				if (ReferenceEquals(_parent, null))
					return _localPosition;
				return _parent.position + Scale(_localPosition, _parent.lossyScale);
			}
			set
			{
				if (ReferenceEquals(_parent, null))
				{
					_localPosition = value;
					return;
				}
				Vector3 offset = value - _parent.position;
				Vector3 s = _parent.lossyScale;
				_localPosition = new Vector3(Divide(offset.x, s.x, 0f), Divide(offset.y, s.y, 0f), Divide(offset.z, s.z, 0f));
			}
		}

		// ---- rotation ----

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Quaternion rotation
		{
			get
			{
				if (ReferenceEquals(_parent, null))
					return _localRotation;
				return _parent.rotation * _localRotation;
			}
			set
			{
				if (ReferenceEquals(_parent, null))
				{
					_localRotation = value;
					return;
				}
				Quaternion p = _parent.rotation;
				_localRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		// ---- scale ----

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		/// <summary>
		/// Multiplies the local scales up the chain axis by axis and ignores every rotation, unlike
		/// Unity, whose lossyScale takes rotated parents into account.
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				if (ReferenceEquals(_parent, null))
					return _localScale;
				return Scale(_localScale, _parent.lossyScale);
			}
		}

		private static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		private static float Divide(float a, float b, float whenZero)
		{
			return b == 0f ? whenZero : a / b;
		}
	}
}
