// Stand-in for the Unity engine's physics (UnityEngine is a whole engine and can't be had here): plain
// but real rigid spheres, sphere and box colliders, contacts, triggers and ray casts, written from
// what src/ calls. Two rigidbodies never touch, and a rigidbody's own collider is a sphere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>Whether a sphere at c with radius r overlaps this collider, and how to push it out.</summary>
		internal abstract bool Touch(Vector3 c, float r, out Vector3 normal, out float depth);
		/// <summary>Distance along the ray to the surface, when the ray starts outside and meets it.</summary>
		internal abstract float? Cast(Ray ray);
		internal abstract float Volume();
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
		internal Vector3 worldCenter => transform.TransformPoint(center);
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override bool Touch(Vector3 c, float r, out Vector3 normal, out float depth)
		{
			Vector3 d = c - worldCenter;
			normal = d.magnitude > 1e-6f ? d.normalized : Vector3.up;
			depth = r + worldRadius - d.magnitude;
			return depth >= -1e-4f;
		}

		internal override float? Cast(Ray ray)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction);
			float c = Vector3.Dot(oc, oc) - worldRadius * worldRadius;
			float disc = b * b - c;
			if(c < 0 || disc < 0 || b > 0)
				return null;
			return -b - (float)Math.Sqrt(disc);
		}

		internal override float Volume() => (float)(4.0 / 3.0 * Math.PI * Math.Pow(worldRadius, 3));
	}

	/// <summary>A box of size around center, turned and scaled by its transform.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		static float[] Parts(Vector3 v) => new[] { v.x, v.y, v.z };

		internal override bool Touch(Vector3 c, float r, out Vector3 normal, out float depth)
		{
			float[] p = Parts(transform.InverseTransformPoint(c) - center), h = Parts(size / 2), s = Parts(transform.lossyScale);
			float[] q = p.Select((v, k) => Math.Clamp(v, -h[k], h[k])).ToArray();
			bool inside = q.SequenceEqual(p);
			if(inside)
			{
				int k = Enumerable.Range(0, 3).OrderBy(i => (h[i] - Math.Abs(p[i])) * Math.Abs(s[i])).First();
				q[k] = p[k] < 0 ? -h[k] : h[k];
			}
			Vector3 surface = transform.TransformPoint(new Vector3(q[0], q[1], q[2]) + center);
			Vector3 d = inside ? surface - c : c - surface;
			normal = d.normalized;
			depth = inside ? r + d.magnitude : r - d.magnitude;
			return depth >= -1e-4f;
		}

		internal override float? Cast(Ray ray)
		{
			Vector3 origin = transform.InverseTransformPoint(ray.origin) - center;
			float[] o = Parts(origin), d = Parts(transform.InverseTransformPoint(ray.origin + ray.direction) - center - origin), h = Parts(size / 2);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for(int k = 0; k < 3; k++)
			{
				if(Math.Abs(d[k]) < 1e-9f)
				{
					if(Math.Abs(o[k]) > h[k])
						return null;
					continue;
				}
				float t1 = (-h[k] - o[k]) / d[k], t2 = (h[k] - o[k]) / d[k];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near >= 0 && near <= far ? near : (float?)null;
		}

		internal override float Volume() { Vector3 s = Vector3.Scale(size, transform.lossyScale); return Math.Abs(s.x * s.y * s.z); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public float mass = 1f;
		internal Vector3 force = Vector3.zero, torque = Vector3.zero;

		/// <summary>Sets the mass from the volume of its collider at world scale.</summary>
		public void SetDensity(float density) => mass = density * collider.Volume();
		public void AddForce(Vector3 f) => force += f;
		public void AddTorque(Vector3 t) => torque += t;
		public void AddForceAtPosition(Vector3 f, Vector3 position)
		{
			force += f;
			torque += Vector3.Cross(position - transform.position, f);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const float maxAngularVelocity = 7f;
		internal static HashSet<(SphereCollider own, Collider other)> contacts = new HashSet<(SphereCollider, Collider)>();

		static IEnumerable<Collider> Colliders() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		/// <summary>
		/// One physics step: forces, then motion in moves of at most half the radius, so that a fast
		/// ball meets thin colliders; then the contacts that start, last or end.
		/// </summary>
		internal static void Step(float dt)
		{
			List<Rigidbody> bodies = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(b => b != null).ToList();
			List<Collider> still = Colliders().Where(c => c.rigidbody == null).ToList();
			var now = new HashSet<(SphereCollider, Collider)>();
			foreach(Rigidbody b in bodies)
			{
				SphereCollider own = b.GetComponent<SphereCollider>();
				float r = own?.worldRadius ?? 0.5f;
				b.velocity += (gravity + b.force / b.mass) * dt;
				b.angularVelocity += b.torque / (0.4f * b.mass * r * r) * dt;
				if(b.angularVelocity.magnitude > maxAngularVelocity)
					b.angularVelocity = b.angularVelocity.normalized * maxAngularVelocity;
				b.force = b.torque = Vector3.zero;
				float turn = b.angularVelocity.magnitude * dt * 180f / (float)Math.PI;
				if(turn > 0)
					b.transform.rotation = Quaternion.AngleAxis(turn, b.angularVelocity) * b.transform.rotation;
				int moves = (int)Math.Ceiling(b.velocity.magnitude * dt / (0.5f * r)) + 1;
				for(int m = 0; m < moves; m++)
				{
					b.transform.position += b.velocity * (dt / moves);
					if(own == null || !own.enabled)
						continue;
					foreach(Collider other in still)
					{
						if(!other.Touch(own.worldCenter, r, out Vector3 normal, out float depth))
							continue;
						now.Add((own, other));
						if(!own.isTrigger && !other.isTrigger)
						{
							b.transform.position += normal * Math.Max(depth, 0);
							b.velocity -= normal * Math.Min(Vector3.Dot(b.velocity, normal), 0);
						}
					}
				}
			}
			foreach(var (own, other) in now.Where(p => !contacts.Contains(p)))
			{
				bool trigger = own.isTrigger || other.isTrigger;
				Engine.Message(own.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { collider = other });
				Engine.Message(other.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? own : new Collision { collider = own });
			}
			foreach(var (own, other) in contacts.Where(p => !now.Contains(p) && (p.own.isTrigger || p.other.isTrigger)))
			{
				Engine.Message(own.gameObject, "OnTriggerExit", other);
				Engine.Message(other.gameObject, "OnTriggerExit", own);
			}
			contacts = now;
		}

		/// <summary>The nearest enabled collider, triggers included, of an active object on a layer in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach(Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float? t = c.Cast(ray);
				if(t.HasValue && t.Value <= maxDistance && t.Value < hit.distance)
					hit = new RaycastHit { point = ray.origin + ray.direction * t.Value, collider = c, distance = t.Value };
			}
			return hit.collider != null;
		}
	}
}
