// Stand-in for Unity's 2D physics: axis-aligned boxes at their object's position, and rays that
// hit the nearest enabled solid box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal float Min(int axis) { return (axis == 0 ? transform.position.x - size.x / 2 : transform.position.y - size.y / 2); }
		internal float Max(int axis) { return (axis == 0 ? transform.position.x + size.x / 2 : transform.position.y + size.y / 2); }

		/// <summary>Boxes that only touch do not overlap.</summary>
		internal bool Overlaps(BoxCollider2D other)
		{
			const float skin = 0.0001f;
			return Min(0) < other.Max(0) - skin && other.Min(0) < Max(0) - skin && Min(1) < other.Max(1) - skin && other.Min(1) < Max(1) - skin;
		}

		internal static IEnumerable<BoxCollider2D> Enabled(bool trigger)
		{
			return Engine.Components<BoxCollider2D>().Where(b => b.enabled && b.isTrigger == trigger);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled solid box within distance along the ray; boxes holding the origin are skipped.</summary>
		public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (BoxCollider2D box in BoxCollider2D.Enabled(false))
			{
				float near = 0, far = distance;
				if (Inside(origin.x, box, 0) && Inside(origin.y, box, 1)) continue;
				if (Slab(origin.x, direction.x, box, 0, ref near, ref far) && Slab(origin.y, direction.y, box, 1, ref near, ref far))
				{
					hit.collider = box;
					distance = near;
				}
			}
			return hit;
		}

		static bool Inside(float o, BoxCollider2D box, int axis) { return o >= box.Min(axis) && o <= box.Max(axis); }

		static bool Slab(float o, float d, BoxCollider2D box, int axis, ref float near, ref float far)
		{
			if (d == 0) return Inside(o, box, axis);
			float a = (box.Min(axis) - o) / d, b = (box.Max(axis) - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}
}
