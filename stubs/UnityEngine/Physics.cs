// Stand-in for the Unity engine (UnityEngine), not the engine itself: physics kept plain and 2D (x and y;
// z is ignored). Colliders are boxes around their object's position; a CharacterController lands on solid
// boxes; triggers send OnTriggerEnter when two colliders start to overlap; a Rigidbody with gravity falls
// until its solid box lands on another.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>minX, minY, maxX, maxY of the box in world space.</summary>
		internal abstract float[] Box();

		internal bool Live { get { return enabled && !destroyed && go.InScene && go.activeInHierarchy; } }

		internal bool Overlaps(Collider other)
		{
			float[] a = Box(), b = other.Box();
			return a[0] < b[2] && b[0] < a[2] && a[1] < b[3] && b[1] < a[3];
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override float[] Box()
		{
			Vector3 c = transform.position + center;
			return new[] { c.x - size.x / 2, c.y - size.y / 2, c.x + size.x / 2, c.y + size.y / 2 };
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2;
		public float radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		internal override float[] Box()
		{
			Vector3 c = transform.position + center;
			return new[] { c.x - radius, c.y - height / 2, c.x + radius, c.y + height / 2 };
		}

		/// <summary>Moves; a fall onto the upper half of a solid box lands on its top and grounds the controller.</summary>
		public void Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			float bottom = Box()[1];
			float landing = float.MinValue;
			if (motion.y <= 0)
				foreach (BoxCollider box in Physics.Solids())
				{
					float[] b = box.Box();
					bool across = start.x + motion.x + center.x - radius < b[2] && start.x + motion.x + center.x + radius > b[0];
					if (box.gameObject != gameObject && across && bottom >= (b[1] + b[3]) / 2 && bottom + motion.y <= b[3] + 0.001f)
						landing = Math.Max(landing, b[3]);
				}
			isGrounded = landing > float.MinValue;
			if (isGrounded) motion.y = landing - bottom;
			transform.position = start + motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -981, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() { touching.Clear(); }

		static List<Collider> Colliders() { return Host.Components<Collider>().FindAll(c => c.enabled); }

		internal static List<BoxCollider> Solids() { return Host.Components<BoxCollider>().FindAll(b => b.enabled && !b.isTrigger); }

		/// <summary>Bodies with gravity fall; then colliders that start to overlap, one of them a trigger, get OnTriggerEnter.</summary>
		internal static void Step()
		{
			foreach (Rigidbody body in Host.Components<Rigidbody>())
				if (body.useGravity)
				{
					body.velocity = body.velocity + gravity * Time.deltaTime;
					BoxCollider own = Solids().Find(b => b.gameObject == body.gameObject);
					float bottom = own == null ? 0 : own.Box()[1];
					body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
					if (own != null) Land(body, own, bottom);
				}
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				if (!touching.Contains((a, b)))
				{
					Enter(a, b);
					Enter(b, a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>A falling body whose solid box passed the top of another solid box below it is set on that top and stops.</summary>
		static void Land(Rigidbody body, BoxCollider own, float bottom)
		{
			float[] a = own.Box();
			float top = float.MinValue;
			foreach (BoxCollider box in Solids())
			{
				float[] b = box.Box();
				if (box.gameObject != body.gameObject && a[0] < b[2] && b[0] < a[2] && bottom >= b[3] - 0.001f && a[1] <= b[3]) top = Math.Max(top, b[3]);
			}
			if (top == float.MinValue) return;
			body.transform.position = body.transform.position + new Vector3(0, top - a[1], 0);
			body.velocity = Vector3.zero;
		}

		static void Enter(Collider self, Collider other)
		{
			if (!self.Live || !other.Live) return;
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour b && b.enabled && b.started) Host.Send(b, "OnTriggerEnter", other);
		}

		/// <summary>Hits a solid box that does not hold the origin, within distance along direction.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			foreach (BoxCollider box in Solids())
			{
				float[] b = box.Box();
				if (origin.x >= b[0] && origin.x <= b[2] && origin.y >= b[1] && origin.y <= b[3]) continue;
				float enter = 0, exit = distance;
				if (Slab(origin.x, direction.x, b[0], b[2], ref enter, ref exit) && Slab(origin.y, direction.y, b[1], b[3], ref enter, ref exit)) return true;
			}
			return false;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
		{
			if (direction == 0) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		/// <summary>Colliders whose box comes within radius of the position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().FindAll(c =>
			{
				float[] b = c.Box();
				float dx = Math.Max(Math.Max(b[0] - position.x, 0), position.x - b[2]);
				float dy = Math.Max(Math.Max(b[1] - position.y, 0), position.y - b[3]);
				return dx * dx + dy * dy <= radius * radius;
			}).ToArray();
		}
	}
}
