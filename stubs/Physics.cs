// Stand-in of the engine (UnityEngine): plain rigid bodies, box colliders and raycasts.
using System;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 centerOfMass;
		internal Vector3 force;

		public void AddForce(Vector3 f) => force += f;
		/// <summary>
		/// The position is ignored, so the push never adds spin here, unlike Unity, where a force
		/// away from the centre of mass also adds torque.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position) => force += f;
		public void MovePosition(Vector3 position) => transform.position = position;
		public void WakeUp() { }

		/// <summary>
		/// Unlike Unity, a step applies no gravity or drag, honours only the FreezePositionY
		/// constraint, and lets accumulated force change the velocity of a kinematic body too.
		/// </summary>
		internal void Step(float dt)
		{
			velocity += force / mass * dt;
			force = Vector3.zero;
			if (isKinematic) return;
			Vector3 p = transform.position + velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) p.y = transform.position.y;
			transform.position = p;
			float radians = angularVelocity.magnitude * dt;
			if (radians > 0) transform.rotation = (Quaternion.AngleAxis(radians * 180 / (float)Math.PI, angularVelocity) * transform.rotation).normalized;
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The distance along the ray to the box, in its object's space, or null.</summary>
		internal float? Hit(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z, da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float half = (axis == 0 ? size.x : axis == 1 ? size.y : size.z) / 2;
				if (Math.Abs(da) < 1e-9f) { if (Math.Abs(oa) > half) return null; continue; }
				float t1 = (-half - oa) / da, t2 = (half - oa) / da;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return null;
			// A ray starting inside the box hits at distance 0 here, whereas Unity's raycast does
			// not report a collider that contains the ray's origin.
			return Math.Max(near, 0);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Components<Rigidbody>()) body.Step(dt);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, ~4);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance, ~4);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

		/// <summary>The nearest active box collider on the layers of the mask that the ray meets within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			var hits = Engine.Components<BoxCollider>()
				.Where(b => (layerMask & 1 << b.gameObject.layer) != 0)
				.Select(b => (box: b, distance: b.Hit(ray)))
				.Where(h => h.distance.HasValue && h.distance.Value <= maxDistance)
				.OrderBy(h => h.distance.Value).ToList();
			if (hits.Count == 0) return false;
			var (box, distance) = hits[0];
			hitInfo = new RaycastHit { point = ray.GetPoint(distance.Value), distance = distance.Value, transform = box.transform };
			return true;
		}
	}

	/// <summary>Fields only: no spring is simulated.</summary>
	public class SpringJoint : Component
	{
		public Vector3 anchor, connectedAnchor;
		public float spring, damper, maxDistance;
		public Rigidbody connectedBody;
	}

	public class Rigidbody2D : Component
	{
		public float drag, angularDrag;
		public bool isKinematic;
	}

	/// <summary>Fields only: no spring is simulated.</summary>
	public class SpringJoint2D : Component
	{
		public float distance, dampingRatio;
		public Rigidbody2D connectedBody;
	}
}
