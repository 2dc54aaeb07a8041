// Stand-in for the Unity engine's physics, with no physics engine behind it: every collider is a
// box; Physics.Raycast and Linecast test rays against the boxes of active, enabled colliders;
// CharacterController.Move applies the motion and comes to rest on a collider below. Overlaps are
// not detected: the host sends trigger and collision messages itself.
using System;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;

		// A unit box where no size is given.
		public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(1f, 1f, 1f)); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// The box takes no account of the object's rotation or scale, unlike Unity, whose bounds
		/// enclose the rotated and scaled collider.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	/// <summary>
	/// Tested as the unit box from Collider, not as its mesh shape as in Unity.
	/// </summary>
	public class MeshCollider : Collider { }

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider {
		public float height = 2f;
		public float radius = 0.5f;
		public float slopeLimit = 45f;

		public Vector3 velocity { get; private set; }

		public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(radius * 2f, height, radius * 2f)); } }

		// Moves by motion; a fall stops on the first collider below, and then reports Below.
		public CollisionFlags Move (Vector3 motion) {
			Vector3 start = transform.position;
			Vector3 end = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			RaycastHit hit;
			// Sideways motion is never blocked and slopeLimit is never read, unlike Unity, where
			// Move slides along colliders and can report Sides and Above.
			if (motion.y <= 0f && Physics.Cast(new Vector3(end.x, start.y, end.z), Vector3.down, out hit, height * 0.5f - motion.y + 0.01f, ~0, this)) {
				end.y = hit.point.y + height * 0.5f;
				flags = CollisionFlags.Below;
			}
			transform.position = end;
			velocity = (end - start) / Time.deltaTime;
			return flags;
		}
	}

	public class ControllerColliderHit {
		public Collider collider;
		public Vector3 point;
	}

	public struct Ray { }

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		// The nearest box hit within maxDistance, ignoring any box that holds the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			return Cast(origin, direction, out hitInfo, maxDistance, layerMask, null);
		}

		internal static bool Cast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Collider ignore) {
			hitInfo = new RaycastHit();
			hitInfo.distance = maxDistance;
			bool found = false;
			Vector3 dir = direction.normalized;
			foreach (GameObject go in Host.objects) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					float distance;
					Vector3 normal;
					if (col == null || col == ignore || !col.enabled || !Hit(col.bounds, origin, dir, out distance, out normal)) continue;
					if (distance > hitInfo.distance) continue;
					hitInfo.collider = col;
					hitInfo.distance = distance;
					hitInfo.normal = normal;
					hitInfo.point = origin + dir * distance;
					found = true;
				}
			}
			return found;
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
		}

		static bool Hit (Bounds box, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) {
			distance = 0f;
			normal = Vector3.zero;
			Vector3 min = box.min, max = box.max;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++) inside &= o[i] >= lo[i] && o[i] <= hi[i];
			if (inside) return false;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++) {
				if (MathF.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) { near = t1; axis = i; }
				if (t2 < far) far = t2;
				if (near > far || far < 0f) return false;
			}
			distance = near;
			float[] n = new float[3];
			n[axis] = d[axis] > 0f ? -1f : 1f;
			normal = new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}
}
