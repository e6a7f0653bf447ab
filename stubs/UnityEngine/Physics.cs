// Stand-in for the engine's physics, kept plain: every collider is a box in world space (the
// BoxCollider's box through its transform, as an axis-aligned box). Ray casts, sweeps (against the
// static boxes) and wheel ground checks cast against those boxes; each fixed step moves the
// non-kinematic bodies by their velocity, lets grounded wheels take away the sideways slide (the
// tyres' grip), pushes bodies out of static solid boxes and sends the trigger messages (any body)
// and collision messages (at least one non-kinematic body, as in the engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		/// <summary>
		/// A collider with no shape of its own reports a zero-size box at its position in this
		/// stub, unlike Unity, where every collider type reports the world box around its shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		internal bool Usable { get { return enabled && !destroyed && gameObject.activeInHierarchy && !(this is WheelCollider); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds {
			get {
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++) {
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					Vector3 p = m.MultiplyPoint3x4(corner);
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public struct JointSpring { public float spring, damper, targetPosition; }

	public struct WheelFrictionCurve { public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness; }

	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point, normal;
	}

	/// <summary>A wheel: grounded when a ray down its suspension distance plus radius meets a solid box.</summary>
	public class WheelCollider : Collider
	{
		public float radius = 0.3f;
		public float suspensionDistance = 0.1f;
		public JointSpring suspensionSpring;
		/// <summary>
		/// The spring and both friction curves are never read in this stub, unlike Unity, which
		/// uses them for suspension and tyre forces.
		/// </summary>
		public WheelFrictionCurve sidewaysFriction, forwardFriction;
		public bool isGrounded { get { WheelHit hit; return GetGroundHit(out hit); } }
		public bool GetGroundHit(out WheelHit hit) {
			hit = new WheelHit();
			RaycastHit rh;
			if (!Physics.Cast(new Ray(transform.position, -transform.up), out rh, suspensionDistance + radius, -1, attachedRigidbody, false)) return false;
			hit.collider = rh.collider;
			hit.point = rh.point;
			hit.normal = rh.normal;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// angularVelocity and centerOfMass are stored but never applied by Step, unlike Unity,
		/// which turns bodies by their angular velocity.
		/// </summary>
		public Vector3 velocity, angularVelocity, centerOfMass;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag, mass = 1f;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		internal List<Collider> Colliders() {
			List<Collider> list = new List<Collider>();
			foreach (Collider c in GetComponentsInChildren<Collider>()) if (c.Usable && c.attachedRigidbody == this) list.Add(c);
			return list;
		}
		/// <summary>Sweeps the body's boxes along a direction against the static boxes; boxes it starts
		/// inside are passed over.</summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			bool found = false;
			direction = direction.normalized;
			foreach (Collider own in Colliders()) {
				if (own.isTrigger) continue;
				Bounds b = own.bounds;
				foreach (Collider c in Physics.AllColliders()) {
					// Only static solid boxes are swept against, unlike Unity's SweepTest, which
					// also reports the colliders of other rigidbodies.
					if (c.isTrigger || c.attachedRigidbody != null) continue;
					Bounds o = c.bounds;
					Bounds grown = new Bounds(o.center, o.size + b.size);
					float t;
					Vector3 n;
					if (Physics.Slab(new Ray(b.center, direction), grown, out t, out n) && t > 0 && t <= distance && (!found || t < hit.distance)) {
						found = true;
						hit = new RaycastHit { collider = c, distance = t, normal = n, point = b.center + direction * t };
					}
				}
			}
			return found;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct ContactPoint { public Vector3 point, normal; }

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal class Contact { public Collider a, b; }
		internal static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		internal static List<Collider> AllColliders() {
			List<Collider> list = new List<Collider>();
			foreach (Component c in Scene.ActiveComponents(typeof(Collider))) if (((Collider)c).Usable) list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			return Cast(ray, out hit, distance, layerMask, null, true);
		}
		/// <summary>
		/// Without a mask every layer is hit, unlike Unity, whose default mask leaves out the
		/// Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Cast(ray, out hit, distance, -1, null, true); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray, out hit, float.PositiveInfinity, -1, null, true); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			return Cast(new Ray(origin, direction), out hit, distance, -1, null, true);
		}

		internal static bool Cast(Ray ray, out RaycastHit hit, float distance, int layerMask, Rigidbody ignore, bool triggers) {
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in AllColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if ((c.isTrigger && !triggers) || (ignore != null && c.attachedRigidbody == ignore)) continue;
				float t;
				Vector3 n;
				if (Slab(ray, c.bounds, out t, out n) && t >= 0 && t <= distance && (!found || t < hit.distance)) {
					found = true;
					hit = new RaycastHit { collider = c, distance = t, normal = n, point = ray.origin + ray.direction * t };
				}
			}
			return found;
		}

		/// <summary>Ray against a box: the entry distance and the face it enters through.</summary>
		internal static bool Slab(Ray ray, Bounds b, out float t, out Vector3 normal) {
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
				if (Math.Abs(d) < 1e-8f) {
					if (o < lo || o > hi) { t = 0; return false; }
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				float sign = -1f;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
				if (t1 > tmin) {
					tmin = t1;
					normal = Vector3.zero;
					normal[i] = sign;
				}
				tmax = Math.Min(tmax, t2);
			}
			t = tmin;
			return tmin <= tmax && tmax >= 0;
		}

		/// <summary>One fixed step: bodies move, leave solid boxes, and contacts begin or end.</summary>
		internal static void Step(float dt) {
			List<Collider> all = AllColliders();
			foreach (Rigidbody body in Scene.AllOf<Rigidbody>()) {
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Math.Max(0f, 1f - body.drag * dt);
				body.transform.position += body.velocity * dt;
				// Grounded wheels hold the body to its heading: the sideways slide is taken away.
				foreach (WheelCollider wheel in body.GetComponentsInChildren<WheelCollider>()) {
					if (wheel.attachedRigidbody == body && wheel.isGrounded) {
						body.velocity -= body.transform.right * Vector3.Dot(body.velocity, body.transform.right);
						break;
					}
				}
				foreach (Collider own in body.Colliders()) {
					if (own.isTrigger) continue;
					foreach (Collider c in all) {
						// Only static boxes push a body out, so two bodies pass through each
						// other, unlike Unity, which separates them.
						if (c.isTrigger || c.attachedRigidbody != null) continue;
						PushOut(body, own.bounds, c.bounds);
					}
				}
			}
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			foreach (Rigidbody body in Scene.AllOf<Rigidbody>()) {
				foreach (Collider own in body.Colliders()) {
					Bounds b = own.bounds;
					b.extents += new Vector3(0.01f, 0.01f, 0.01f);
					foreach (Collider c in all) {
						if (c.attachedRigidbody == body || !b.Intersects(c.bounds)) continue;
						long key = Math.Min(own.id, c.id) * 1000000L + Math.Max(own.id, c.id);
						if (!now.ContainsKey(key)) now[key] = new Contact { a = own, b = c };
					}
				}
			}
			// Only Enter and Exit messages are sent, unlike Unity, which also sends
			// OnCollisionStay and OnTriggerStay each step while a contact lasts.
			foreach (KeyValuePair<long, Contact> pair in now) {
				if (!contacts.ContainsKey(pair.Key)) Send(pair.Value, true);
			}
			foreach (KeyValuePair<long, Contact> pair in contacts) {
				if (!now.ContainsKey(pair.Key) && pair.Value.a.Usable && pair.Value.b.Usable) Send(pair.Value, false);
			}
			contacts = now;
		}

		static void PushOut(Rigidbody body, Bounds a, Bounds b) {
			if (!a.Intersects(b)) return;
			int axis = 0;
			float best = float.MaxValue, sign = 1f;
			for (int i = 0; i < 3; i++) {
				float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
				if (up < best) { best = up; axis = i; sign = 1f; }
				if (down < best) { best = down; axis = i; sign = -1f; }
			}
			Vector3 push = Vector3.zero;
			push[axis] = best * sign;
			body.transform.position += push;
			Vector3 v = body.velocity;
			if (v[axis] * sign < 0) v[axis] = 0;
			body.velocity = v;
		}

		/// <summary>As in the engine, a collision needs a moving (non-kinematic) body; a trigger any body.</summary>
		static void Send(Contact c, bool enter) {
			bool trigger = c.a.isTrigger || c.b.isTrigger;
			if (!trigger && !Moving(c.a.attachedRigidbody) && !Moving(c.b.attachedRigidbody)) return;
			Deliver(c.a, c.b, trigger, enter);
			Deliver(c.b, c.a, trigger, enter);
		}

		static bool Moving(Rigidbody body) { return body != null && !body.isKinematic; }

		static void Deliver(Collider self, Collider other, bool trigger, bool enter) {
			object arg = other;
			if (!trigger) {
				Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
				Bounds a = self.bounds, b = other.bounds;
				Vector3 point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) * 0.5f;
				arg = new Collision {
					collider = other,
					rigidbody = theirs,
					relativeVelocity = (mine == null ? Vector3.zero : mine.velocity) - (theirs == null ? Vector3.zero : theirs.velocity),
					contacts = new ContactPoint[] { new ContactPoint { point = point, normal = (a.center - b.center).normalized } }
				};
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
			self.gameObject.SendMessage(message, arg);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
		}
	}
}
