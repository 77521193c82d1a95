// Stand-in for the Unity engine's physics: rigidbodies with forces, drag and velocity, sphere
// colliders that push a body out and report contacts and triggers, and raycasts against them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	/// <summary>A body of mass 1, so a force is its acceleration and an impulse its change of velocity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		bool _isKinematic;
		public float drag;
		internal Vector3 force;
		internal HashSet<Collider> touching = new HashSet<Collider>();

		/// <summary>A body made kinematic stops where it is, and takes no forces.</summary>
		public bool isKinematic
		{
			get => _isKinematic;
			set { _isKinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (_isKinematic)
			{
				return;
			}
			if (mode == ForceMode.Impulse)
			{
				velocity += force;
			}
			else
			{
				this.force += force;
			}
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision { }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		const float ContactGap = 0.05f;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = RaycastAll(origin, direction, maxDistance, layerMask).FirstOrDefault();
			return hitInfo.collider != null;
		}

		/// <summary>The colliders of active objects in the mask that the ray enters, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (SphereCollider sphere in Player.Active<SphereCollider>().Where(s => (layerMask & 1 << s.gameObject.layer) != 0))
			{
				Vector3 o = origin - sphere.transform.position;
				float b = Vector3.Dot(o, d), c = o.sqrMagnitude - sphere.radius * sphere.radius;
				float distance = -b - MathF.Sqrt(Math.Max(b * b - c, 0f));
				if (c > 0 && b * b >= c && distance >= 0 && distance <= maxDistance)
				{
					hits.Add(new RaycastHit { point = origin + d * distance, distance = distance, collider = sphere });
				}
			}
			return hits.OrderBy(hit => hit.distance).ToArray();
		}

		internal static void Simulate(float dt)
		{
			List<SphereCollider> colliders = Player.Active<SphereCollider>();
			foreach (Rigidbody body in Player.Active<Rigidbody>().Where(b => !b.isKinematic))
			{
				body.velocity = (body.velocity + body.force * dt) * Math.Max(0f, 1f - body.drag * dt);
				body.force = Vector3.zero;
				Transform t = body.transform;
				t.position += body.velocity * dt;
				SphereCollider own = body.GetComponent<SphereCollider>();
				HashSet<Collider> touching = new HashSet<Collider>();
				foreach (SphereCollider other in colliders.Where(c => c.gameObject != body.gameObject))
				{
					Vector3 normal = (t.position - other.transform.position).normalized;
					float reach = own.radius + other.radius;
					if (Vector3.Distance(t.position, other.transform.position) > reach + ContactGap)
					{
						continue;
					}
					touching.Add(other);
					bool begins = !body.touching.Contains(other);
					if (other.isTrigger)
					{
						if (begins)
						{
							// Only the trigger's object hears OnTriggerEnter, and no stay or exit
							// message is ever sent. Unity also messages the body's object and
							// sends OnTriggerExit.
							other.gameObject.SendMessage("OnTriggerEnter", own);
						}
						continue;
					}
					if (Vector3.Distance(t.position, other.transform.position) < reach)
					{
						t.position = other.transform.position + normal * reach;
					}
					body.velocity -= normal * Math.Min(0f, Vector3.Dot(body.velocity, normal));
					if (begins)
					{
						// An empty Collision is sent, and only to the moving body. Unity fills in
						// the contacts and also messages the other object.
						body.gameObject.SendMessage("OnCollisionEnter", new Collision());
					}
				}
				body.touching = touching;
			}
		}
	}
}
