// Stand-in for Unity's UnityEngine.Physics and RaycastHit: casts tested against the live enabled colliders' boxes with plain geometry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	public static class Physics
	{
		// Ternary/bisection steps: each narrows the search to 2/3 (or 1/2) of what was left.
		private const int SearchSteps = 60;

		// Every live enabled collider that the capsule (segment point1-point2 widened by radius) touches while it moves
		// along direction for distance, nearest first. distance is how far the capsule moved before touching it.
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float distance)
		{
			Vector3 dir = direction.normalized;
			if (float.IsInfinity(distance) || distance > 1e6f)
				distance = 1e6f;
			if (distance < 0f)
				distance = 0f;

			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Component c in World.LiveComponents())
			{
				Collider col = c as Collider;
				if (col == null || col._destroyed || !col.IsOn())
					continue;
				Vector3 min, max;
				col.GetWorldBox(out min, out max);

				// Quick rejection: the box around the whole sweep, widened by radius, misses the collider's box.
				Vector3 end1 = point1 + dir * distance, end2 = point2 + dir * distance;
				Vector3 sweepMin = new Vector3(Math.Min(Math.Min(point1.x, point2.x), Math.Min(end1.x, end2.x)) - radius,
				                               Math.Min(Math.Min(point1.y, point2.y), Math.Min(end1.y, end2.y)) - radius,
				                               Math.Min(Math.Min(point1.z, point2.z), Math.Min(end1.z, end2.z)) - radius);
				Vector3 sweepMax = new Vector3(Math.Max(Math.Max(point1.x, point2.x), Math.Max(end1.x, end2.x)) + radius,
				                               Math.Max(Math.Max(point1.y, point2.y), Math.Max(end1.y, end2.y)) + radius,
				                               Math.Max(Math.Max(point1.z, point2.z), Math.Max(end1.z, end2.z)) + radius);
				if (sweepMax.x < min.x || sweepMin.x > max.x || sweepMax.y < min.y || sweepMin.y > max.y || sweepMax.z < min.z || sweepMin.z > max.z)
					continue;

				// The distance from the box to the capsule's segment moved by t is convex in t: find its least value.
				float lo = 0f, hi = distance;
				for (int i = 0; i < SearchSteps; i++)
				{
					float m1 = lo + (hi - lo) / 3f;
					float m2 = hi - (hi - lo) / 3f;
					if (SegmentBoxDistance(point1 + dir * m1, point2 + dir * m1, min, max) <= SegmentBoxDistance(point1 + dir * m2, point2 + dir * m2, min, max))
						hi = m2;
					else
						lo = m1;
				}
				float best = (lo + hi) * 0.5f;
				if (SegmentBoxDistance(point1 + dir * best, point2 + dir * best, min, max) > radius)
					continue;

				// The first t where it touches: the touching t's form one interval.
				float touch = 0f;
				if (SegmentBoxDistance(point1, point2, min, max) > radius)
				{
					float a = 0f, b = best;
					for (int i = 0; i < SearchSteps; i++)
					{
						float m = (a + b) * 0.5f;
						if (SegmentBoxDistance(point1 + dir * m, point2 + dir * m, min, max) <= radius)
							b = m;
						else
							a = m;
					}
					touch = b;
				}

				RaycastHit hit = new RaycastHit();
				hit.collider = col;
				hit.distance = touch;
				hit.point = ClosestOnBox(ClosestOnSegmentToBox(point1 + dir * touch, point2 + dir * touch, min, max), min, max);
				hits.Add(hit);
			}
			// Nearest first; equal distances keep the colliders' order (OrderBy is stable).
			return hits.OrderBy(h => h.distance).ToArray();
		}

		private static Vector3 ClosestOnBox(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Math.Max(min.x, Math.Min(p.x, max.x)),
			                   Math.Max(min.y, Math.Min(p.y, max.y)),
			                   Math.Max(min.z, Math.Min(p.z, max.z)));
		}

		private static float PointBoxDistance(Vector3 p, Vector3 min, Vector3 max)
		{
			return (p - ClosestOnBox(p, min, max)).magnitude;
		}

		// The point of segment a-b nearest the box (the distance along the segment is convex).
		private static Vector3 ClosestOnSegmentToBox(Vector3 a, Vector3 b, Vector3 min, Vector3 max)
		{
			float lo = 0f, hi = 1f;
			Vector3 ab = b - a;
			for (int i = 0; i < SearchSteps; i++)
			{
				float m1 = lo + (hi - lo) / 3f;
				float m2 = hi - (hi - lo) / 3f;
				if (PointBoxDistance(a + ab * m1, min, max) <= PointBoxDistance(a + ab * m2, min, max))
					hi = m2;
				else
					lo = m1;
			}
			return a + ab * ((lo + hi) * 0.5f);
		}

		private static float SegmentBoxDistance(Vector3 a, Vector3 b, Vector3 min, Vector3 max)
		{
			return PointBoxDistance(ClosestOnSegmentToBox(a, b, min, max), min, max);
		}
	}
}
