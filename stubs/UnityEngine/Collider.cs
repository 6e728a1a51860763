// Stand-in for Unity's colliders (Collider, BoxCollider, CharacterController): plain axis-aligned shapes that Physics casts test against; no simulation.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		internal override bool IsOn()
		{
			return _enabled && base.IsOn();
		}

		// The world-space axis-aligned box around the shape (rotation is not applied: the game is 2D).
		internal virtual void GetWorldBox(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}

		internal static Vector3 AbsScale(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void GetWorldBox(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 c = t.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			Vector3 a = AbsScale(t);
			Vector3 half = new Vector3(Math.Abs(size.x) * a.x, Math.Abs(size.y) * a.y, Math.Abs(size.z) * a.z) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	// An upright capsule (Y axis) of the given height and radius around center.
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float height = 2f;
		public float radius = 0.5f;

		internal override void GetWorldBox(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 c = t.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			Vector3 a = AbsScale(t);
			float r = radius * Math.Max(a.x, a.z);
			float halfHeight = Math.Max(height * a.y * 0.5f, r);
			Vector3 half = new Vector3(r, halfHeight, r);
			min = c - half;
			max = c + half;
		}
	}
}
