// Stand-in for the game engine's physics and cameras: plain boxes, velocities and orthographic rays, no solver.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box at its object's position, sized by the object's world scale.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal Vector3 Min => transform.position - Half;
		internal Vector3 Max => transform.position + Half;
		Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2f; } }
		internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}

		/// <summary>Moves each body by its velocity, then tells each pair of colliders that begins to overlap, once until it parts.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().ToArray())
				if (body.gameObject.activeInHierarchy) body.transform.position = body.transform.position + body.velocity * dt;
			Collider[] live = Engine.components.OfType<Collider>().Where(c => c.Live).ToArray();
			touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live || !Overlap(p.Item1, p.Item2));
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					if (a.gameObject == b.gameObject || !a.Live || !b.Live || touching.Contains((a, b)) || !Overlap(a, b)) continue;
					touching.Add((a, b));
					// Here any overlapping pair gets the trigger or collision message, with or
					// without a Rigidbody, unlike Unity, which sends them only when one of the two
					// has a Rigidbody.
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a, "OnTriggerEnter", b);
						Tell(b, "OnTriggerEnter", a);
					}
					else
					{
						Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
		}

		static void Tell(Collider to, string message, object other)
		{
			foreach (Component c in to.gameObject.components.ToArray()) Engine.Send(c, message, other);
		}

		/// <summary>Hits the nearest live collider on the ray, within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float best = maxDistance;
			foreach (Collider c in Engine.components.OfType<Collider>())
			{
				if (!c.Live) continue;
				// Since near starts at 0, a ray that begins inside a box hits it in this stub,
				// unlike Unity, where a raycast does not detect a collider that contains its
				// origin.
				float near = 0f, far = best;
				Vector3 min = c.Min, max = c.Max;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (Mathf.Abs(d[k]) < 1e-6f) { miss = o[k] < lo[k] || o[k] > hi[k]; continue; }
					float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
					if (t1 > t2) (t1, t2) = (t2, t1);
					near = t1 > near ? t1 : near;
					far = t2 < far ? t2 : far;
					miss = near > far;
				}
				if (miss || near > best) continue;
				best = near;
				hit = new RaycastHit { transform = c.transform };
			}
			return hit.transform != null;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);

		float UnitsPerPixel => 2f * orthographicSize / Screen.height;

		public Ray ScreenPointToRay(Vector3 position)
		{
			// Every camera casts parallel rays here, whatever orthographic says, unlike Unity,
			// where a perspective camera's rays fan out.
			Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) * UnitsPerPixel) + transform.up * ((position.y - Screen.height / 2f) * UnitsPerPixel);
			return new Ray(origin, transform.forward);
		}

		internal Vector2 WorldToScreenPoint(Vector3 world)
		{
			Vector3 d = world - transform.position;
			return new Vector2(Vector3.Dot(d, transform.right) / UnitsPerPixel + Screen.width / 2f, Vector3.Dot(d, transform.up) / UnitsPerPixel + Screen.height / 2f);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam.WorldToScreenPoint(worldPoint);
	}
}
