// Stand-in for the Unity engine's physics and camera, not the engine: plain ball physics (force, drag,
// gravity off the table's box, contacts between spheres), raycasts, and a camera that projects straight
// down from its height at a fixed number of pixels per world unit around the screen's centre.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;

		// Unity's default force mode: the change of speed is force / mass over the frame.
		public void AddForce(Vector3 force) {
			velocity += force * (Time.deltaTime / mass);
		}
	}

	public abstract class Collider : Component {
		public bool isTrigger;

		internal abstract bool Hit(Ray ray, out float distance);
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		internal float size => radius * transform.localScale.x;

		internal override bool Hit(Ray ray, out float distance) {
			Vector3 to = transform.position - ray.origin;
			float along = Vector3.Dot(to, ray.direction);
			float miss = Vector3.Dot(to, to) - along * along;
			distance = along - MathF.Sqrt(MathF.Max(0, size * size - miss));
			return miss <= size * size && along >= 0;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min => transform.position - size * 0.5f;
		internal Vector3 max => transform.position + size * 0.5f;

		internal override bool Hit(Ray ray, out float distance) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (MathF.Abs(ray.direction[i]) < 1e-6f) {
					if (ray.origin[i] < min[i] || ray.origin[i] > max[i])
						near = float.MaxValue;
					continue;
				}
				float t1 = (min[i] - ray.origin[i]) / ray.direction[i];
				float t2 = (max[i] - ray.origin[i]) / ray.direction[i];
				near = MathF.Max(near, MathF.Min(t1, t2));
				far = MathF.Min(far, MathF.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = Vector3.Normalize(direction);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		const int steps = 4; // sub-steps a frame, so fast balls do not pass through each other

		// The nearest collider on the ray, triggers included.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.Live<Collider>())
				if (c.Hit(ray, out float d) && d < best) {
					best = d;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + ray.direction * d;
				}
			return hitInfo.collider != null;
		}

		internal static void Step(float dt) {
			for (int i = 0; i < steps; i++)
				Move(dt / steps);
		}

		// A body over a box rests on its top; one off every box falls.
		static void Move(float dt) {
			List<BoxCollider> boxes = Engine.Live<BoxCollider>().FindAll(b => !b.isTrigger);
			foreach (Rigidbody body in Engine.Live<Rigidbody>()) {
				Transform t = body.transform;
				SphereCollider ball = body.GetComponent<SphereCollider>();
				float r = ball != null ? ball.size : 0;
				body.velocity = body.velocity * MathF.Max(0, 1 - body.drag * dt);
				BoxCollider box = boxes.Find(b => t.position.x >= b.min.x && t.position.x <= b.max.x
					&& t.position.z >= b.min.z && t.position.z <= b.max.z && t.position.y - r >= b.max.y - 0.01f);
				if (box != null) {
					t.position.y = box.max.y + r;
					body.velocity.y = 0;
				} else {
					body.velocity += gravity * dt;
				}
				t.position += body.velocity * dt;
			}
			Contacts();
		}

		// Spheres that begin to touch get OnTriggerEnter both ways; two solid ones bounce as equal masses.
		static void Contacts() {
			List<SphereCollider> spheres = Engine.Live<SphereCollider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++) {
					SphereCollider a = spheres[i], b = spheres[j];
					Vector3 gap = b.transform.position - a.transform.position;
					float reach = a.size + b.size;
					if (gap.magnitude > reach)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) {
						Engine.Message(a.gameObject, "OnTriggerEnter", b);
						Engine.Message(b.gameObject, "OnTriggerEnter", a);
					}
					Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
					if (a.isTrigger || b.isTrigger || ra == null || rb == null)
						continue;
					Vector3 n = Vector3.Normalize(gap);
					float closing = Vector3.Dot(ra.velocity - rb.velocity, n);
					if (closing > 0) {
						ra.velocity -= n * closing;
						rb.velocity += n * closing;
					}
					Vector3 push = n * ((reach - gap.magnitude) / 2);
					a.transform.position -= push;
					b.transform.position += push;
				}
			touching = now;
		}
	}

	public class Camera : Component {
		public float pixelsPerUnit = 100;

		// The active object tagged MainCamera.
		public static Camera main => Engine.Live<Camera>().Find(c => c.tag == "MainCamera");

		public Ray ScreenPointToRay(Vector3 pos) {
			Vector3 p = transform.position;
			Vector3 origin = new Vector3(p.x + (pos.x - Screen.width / 2f) / pixelsPerUnit, p.y, p.z + (pos.y - Screen.height / 2f) / pixelsPerUnit);
			return new Ray(origin, new Vector3(0, -1, 0));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) * pixelsPerUnit + Screen.width / 2f, (position.z - p.z) * pixelsPerUnit + Screen.height / 2f, p.y - position.y);
		}
	}
}
