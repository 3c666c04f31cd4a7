// Stand-in for the Unity engine, not Unity's own code: plain 2D physics. Box colliders, trigger
// enters, rays and bodies that fall and move by their velocity, with no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode2D { Force, Impulse }

	public class Collider2D : Behaviour {
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		/// <summary>
		/// From the position and the absolute scale; rotation is not taken into account.
		/// </summary>
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(offset, s), Vector3.Scale(size, abs));
			}
		}
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity += mode == ForceMode2D.Impulse ? force / mass : force * Engine.FrameTime / mass;
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() {
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		static bool Overlap(Bounds a, Bounds b) {
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter2D to both objects of each pair that overlaps
		/// now and did not at the last step, where one of the two is a trigger.
		/// </summary>
		internal static void Step(float step) {
			foreach (Rigidbody2D body in Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList()) {
				if (!body.isKinematic) {
					body.velocity += Vector2.down * 9.81f * body.gravityScale * step;
					body.transform.position += (Vector3)(body.velocity * step);
				}
			}
			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> enters = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds)) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							enters.Add((a, b));
						}
					}
				}
			}
			touching = now;
			foreach ((Collider2D a, Collider2D b) in enters) {
				Engine.SendTrigger(a.gameObject, b);
				Engine.SendTrigger(b.gameObject, a);
			}
		}

		/// <summary>
		/// The nearest collider on a layer of the mask that the ray meets within the distance; one
		/// that holds the origin is met at distance 0.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			Vector2 d = direction.normalized;
			RaycastHit2D best = default(RaycastHit2D);
			foreach (Collider2D c in Colliders()) {
				Bounds b = c.bounds;
				float near = 0, far = distance;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far)
					&& Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far) && (!best || near < best.distance)) {
					best = new RaycastHit2D { collider = c, distance = near };
				}
			}
			return best;
		}

		static bool Slab(float origin, float d, float min, float max, ref float near, ref float far) {
			if (Math.Abs(d) < 1e-6f) {
				return origin >= min && origin <= max;
			}
			float t1 = (min - origin) / d, t2 = (max - origin) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
