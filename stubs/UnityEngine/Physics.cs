// Stand-in for the game engine: colliders as boxes around their objects, rigidbodies moved by
// gravity and velocity, and ray casts. Contacts are reported by the host (OnTriggerEnter).
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
		public bool enabled = true;

		/// <summary>Where the ray enters the box of the object's position and scale, or -1.</summary>
		internal float Intersect(Ray ray) {
			Vector3 center = transform.position;
			Vector3 scale = transform.lossyScale;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { center.x - Math.Abs(scale.x) / 2, center.y - Math.Abs(scale.y) / 2, center.z - Math.Abs(scale.z) / 2 };
			float[] max = { center.x + Math.Abs(scale.x) / 2, center.y + Math.Abs(scale.y) / 2, center.z + Math.Abs(scale.z) / 2 };
			float enter = 0, leave = float.MaxValue;
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs(direction[axis]) < 1e-6f) {
					// parallel to this side: the ray must run inside the box, which a flat side has no room for
					if (origin[axis] <= min[axis] || origin[axis] >= max[axis]) return -1;
				} else {
					float t1 = (min[axis] - origin[axis]) / direction[axis];
					float t2 = (max[axis] - origin[axis]) / direction[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					leave = Math.Min(leave, Math.Max(t1, t2));
				}
			}
			return enter <= leave ? enter : -1;
		}
	}

	public class BoxCollider : Collider {
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		public static Vector3 gravity;

		/// <summary>The nearest enabled collider of an active object that the ray passes within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			foreach (GameObject obj in Host.objects) {
				Collider collider = obj.GetComponent<Collider>();
				if (!obj.Live || collider == null || !collider.enabled) continue;
				float hit = collider.Intersect(ray);
				if (hit >= 0 && hit <= distance && (hitInfo.collider == null || hit < hitInfo.distance)) {
					hitInfo.collider = collider;
					hitInfo.distance = hit;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
