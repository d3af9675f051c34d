// Stand-in for Unity (UnityEngine): plain physics: Rigidbody, Collider, SphereCollider, BoxCollider
// (axis-aligned in world space), Collision, ContactPoint, RaycastHit and Physics (step, contacts,
// IgnoreCollision, Raycast). Bodies move by their velocity; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>
		/// angularVelocity is only stored: Step moves positions by velocity but never turns a body,
		/// which Unity does.
		/// </summary>
		public Vector3 velocity, angularVelocity;
		public bool detectCollisions = true, useGravity = true, isKinematic;
		public float mass = 1f;

		/// <summary>A force over one fixed step.</summary>
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * ((float)Engine.FixedDt / mass); }
		/// <summary>
		/// Divides by mass, where Unity scales torque by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque * ((float)Engine.FixedDt / mass); }
	}

	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { SetEnabled(ref _enabled, value); } }
		internal override bool IsEnabled { get { return _enabled; } }
		internal override void OnDisableInternal() { Physics.Forget(this); }

		internal Rigidbody body
		{
			get {
				for (Transform t = transform; t is not null; t = t._parent)
					if (t.go.GetComponent(typeof(Rigidbody)) is Rigidbody rb) return rb;
				return null;
			}
		}

		internal Vector3 WorldCenter(Vector3 center) { return transform.ToWorld(center); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	/// <summary>Axis-aligned in world space after scale; rotation is ignored.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = WorldCenter(center), s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s;
			max = c + s;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		internal Collision(Collider other, Vector3 point)
		{
			collider = other;
			// One contact point per collision; Unity can report several.
			contacts = new[] { new ContactPoint { point = point } };
		}

		/// <summary>The other side's collider.</summary>
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		static readonly HashSet<long> ignored = new HashSet<long>();
		static HashSet<long> contacts = new HashSet<long>();
		const float Gravity = -9.81f;

		static long Key(Collider a, Collider b) { return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id; }

		internal static void Reset() { ignored.Clear(); contacts.Clear(); }

		/// <summary>A collider that is disabled or deactivated loses its ignored pairs and contacts.</summary>
		internal static void Forget(Collider c)
		{
			Predicate<long> has = k => (int)(k >> 32) == c.id || (int)k == c.id;
			ignored.RemoveWhere(has);
			contacts.RemoveWhere(has);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) ignored.Add(Key(collider1, collider2));
			else ignored.Remove(Key(collider1, collider2));
		}

		static bool Live(Collider c) { return c.live && !c.destroyed; }

		/// <summary>Moves the bodies that are not kinematic and sends OnCollisionEnter on each first contact.</summary>
		internal static void Step(float dt)
		{
			// Only OnCollisionEnter is sent, once per new pair; Unity also sends OnCollisionStay
			// and OnCollisionExit, has triggers, and pushes touching bodies apart, while here they
			// pass through each other.
			Collider[] colliders = Engine.All<Collider>().Where(Live).ToArray();
			var touching = new HashSet<long>();
			var entered = new HashSet<long>();
			foreach (Rigidbody body in Engine.All<Rigidbody>().ToArray()) {
				if (body.isKinematic || !body.live || body.destroyed) continue;
				// Gravity is fixed at -9.81 on y, where Unity's Physics.gravity can be changed.
				if (body.useGravity) body.velocity.y += Gravity * dt;
				Transform t = body.transform;
				Vector3 start = t.position, delta = body.velocity * dt;
				Collider[] mine = colliders.Where(c => ReferenceEquals(c.body, body)).ToArray();
				float least = 1f;
				foreach (Collider c in mine) least = Math.Min(least, Extent(c));
				// Moves in up to 32 substeps no longer than the smallest collider extent, so a
				// 2-unit move of a body with a 0.5-radius sphere takes 4; Unity's default discrete
				// detection checks only the end position.
				int steps = Math.Clamp((int)Math.Ceiling(delta.magnitude / Math.Max(least, 0.01f)), 1, 32);
				for (int i = 1; i <= steps; i++) {
					Vector3 at = i == steps ? start + delta : start + delta * ((float)i / steps);
					t.position = at;
					if (!body.detectCollisions) continue;
					foreach (Collider a in mine) {
						foreach (Collider b in colliders) {
							if (ReferenceEquals(a, b) || !Live(a) || !Live(b)) continue;
							Rigidbody other = b.body;
							if (ReferenceEquals(other, body) || (other != null && !other.detectCollisions)) continue;
							long key = Key(a, b);
							if (ignored.Contains(key) || !Touch(a, b, out Vector3 point)) continue;
							touching.Add(key);
							if (!contacts.Contains(key) && entered.Add(key)) {
								Send(a, new Collision(b, point));
								Send(b, new Collision(a, point));
							}
						}
					}
					if (!body.live || t.position != at) break;
				}
			}
			// pairs whose collider went away during the step start afresh
			var live = new HashSet<int>(Engine.All<Collider>().Where(Live).Select(c => c.id));
			touching.RemoveWhere(k => !live.Contains((int)(k >> 32)) || !live.Contains((int)k));
			contacts = touching;
		}

		static void Send(Collider c, Collision collision)
		{
			GameObject g = c.gameObject, r = c.body?.gameObject;
			foreach (Component k in g.components.ToArray()) if (k.awoken && !k.destroyed) Engine.Send(k, "OnCollisionEnter", collision);
			if (r is not null && !ReferenceEquals(r, g))
				foreach (Component k in r.components.ToArray()) if (k.awoken && !k.destroyed) Engine.Send(k, "OnCollisionEnter", collision);
		}

		static float Extent(Collider c)
		{
			if (c is SphereCollider s) return s.WorldRadius;
			((BoxCollider)c).Bounds(out Vector3 min, out Vector3 max);
			Vector3 d = max - min;
			return Math.Min(d.x, Math.Min(d.y, d.z)) / 2;
		}

		static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max)
		{
			return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
		}

		static bool Touch(Collider a, Collider b, out Vector3 point)
		{
			point = Vector3.zero;
			if (a is SphereCollider sa && b is SphereCollider sb) {
				Vector3 ca = sa.WorldCenter(sa.center), d = sb.WorldCenter(sb.center) - ca;
				float ra = sa.WorldRadius, m = d.magnitude;
				if (m > ra + sb.WorldRadius) return false;
				point = m > 0 ? ca + d / m * ra : ca;
				return true;
			}
			if (a is BoxCollider ba && b is BoxCollider bb) {
				ba.Bounds(out Vector3 mina, out Vector3 maxa);
				bb.Bounds(out Vector3 minb, out Vector3 maxb);
				Vector3 lo = new Vector3(Math.Max(mina.x, minb.x), Math.Max(mina.y, minb.y), Math.Max(mina.z, minb.z));
				Vector3 hi = new Vector3(Math.Min(maxa.x, maxb.x), Math.Min(maxa.y, maxb.y), Math.Min(maxa.z, maxb.z));
				if (lo.x > hi.x || lo.y > hi.y || lo.z > hi.z) return false;
				point = (lo + hi) * 0.5f;
				return true;
			}
			SphereCollider s = a as SphereCollider ?? (SphereCollider)b;
			BoxCollider box = a as BoxCollider ?? (BoxCollider)b;
			if (s == null || box == null) return false;
			box.Bounds(out Vector3 min, out Vector3 max);
			Vector3 c = s.WorldCenter(s.center), q = Clamp(c, min, max);
			float r = s.WorldRadius;
			if ((c - q).sqrMagnitude > r * r) return false;
			point = q;
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		}

		/// <summary>The nearest enabled, active collider on the ray; one that the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = maxDistance;
			foreach (Collider c in Engine.All<Collider>().Where(Live)) {
				float t;
				if (!Ray(c, origin, d, out t) || t > best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
			}
			return hitInfo.collider != null;
		}

		static bool Ray(Collider c, Vector3 o, Vector3 d, out float t)
		{
			t = 0;
			if (c is SphereCollider s) {
				Vector3 oc = o - s.WorldCenter(s.center);
				float r = s.WorldRadius, b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
				if (cc <= 0 || disc < 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				return t >= 0;
			}
			((BoxCollider)c).Bounds(out Vector3 min, out Vector3 max);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { min.x, min.y, min.z }, his = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (os[i] < los[i] || os[i] > his[i]) return false;
					continue;
				}
				float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near <= 0) return false;
			t = near;
			return true;
		}
	}
}
