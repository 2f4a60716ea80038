// Stand-in for the Unity engine's 2D physics: bodies move by velocity, overlapping colliders
// send trigger and collision messages, and the lighter dynamic body bounces off. Written from
// what the game's scripts need; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		[NonSerialized] public Vector2 velocity;
		public float mass = 1f;
		/// <summary>
		/// gravityScale is stored, but Step never applies gravity, unlike Unity, which speeds
		/// dynamic bodies up each step by Physics2D.gravity times this value.
		/// </summary>
		public float gravityScale = 1f;
		public float angularDrag = 0.05f;
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		internal bool Dynamic => bodyType == RigidbodyType2D.Dynamic;
		/// <summary>Changes the velocity by f / mass over one physics step.</summary>
		public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		public abstract Bounds bounds { get; }
		internal Vector2 Center => transform.TransformPoint(offset);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// These bounds keep the box's own size and ignore its rotation, unlike Unity,
				// where Collider2D.bounds is the world axis-aligned box around the turned shape;
				// Raycast and Contains use them, so a turned box is hit as if it were upright.
				return new Bounds(Center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
		/// <summary>The box in its own turned frame, centred on zero.</summary>
		internal Bounds Local => new Bounds(Vector3.zero, bounds.size);
		internal Vector2 ToLocal(Vector2 p) => Quaternion.Inverse(transform.rotation) * (Vector3)(p - Center);
		internal Vector2 Turn(Vector2 d) => transform.rotation * (Vector3)d;
		/// <summary>Half the box's width along a world axis.</summary>
		internal float Reach(Vector2 axis)
		{
			Vector3 e = bounds.extents;
			return Math.Abs(Vector2.Dot(Turn(Vector2.right), axis)) * e.x + Math.Abs(Vector2.Dot(Turn(Vector2.up), axis)) * e.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		public override Bounds bounds { get { float d = WorldRadius * 2; return new Bounds(Center, new Vector3(d, d, 0)); } }
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
		/// <summary>Hands out a new layer number to each new name.</summary>
		public static int NameToLayer(string name)
		{
			// A name seen for the first time gets Count + 7, so the first new name gets 8 and the
			// next gets 9, unlike Unity, which returns -1 for a name that no layer has.
			if (!layers.TryGetValue(name, out int n)) layers[name] = n = layers.Count + 7;
			return n;
		}
	}

	public static class Physics2D
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
			else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
		}
		internal static void Clear() { ignored.Clear(); touching.Clear(); }

		static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (GameObject g in World.objects)
				if (g.InScene && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D col && col.enabled && !col.IsDead) list.Add(col);
			return list;
		}

		/// <summary>Nearest hit on the masked layers; a zero direction tests the origin point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
		{
			RaycastHit2D best = new RaycastHit2D { distance = float.PositiveInfinity };
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in Colliders())
			{
				// The default mask of -1 lets every layer through, unlike Unity's default, which
				// skips the Ignore Raycast layer.
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = dir == Vector2.zero ? (Contains(c, origin) ? 0f : -1f) : RayDistance(c, origin, dir);
				if (t >= 0f && t <= distance && t < best.distance)
					best = new RaycastHit2D { collider = c, distance = t, point = origin + dir * t };
			}
			if (best.collider == null) best.distance = 0f;
			return best;
		}
		static bool Contains(Collider2D c, Vector2 p) =>
			c is CircleCollider2D circle ? (p - circle.Center).sqrMagnitude <= circle.WorldRadius * circle.WorldRadius : c.bounds.Contains(p);
		static float RayDistance(Collider2D c, Vector2 o, Vector2 d)
		{
			if (Contains(c, o)) return 0f;
			if (c is CircleCollider2D circle)
			{
				Vector2 m = o - circle.Center;
				float b = Vector2.Dot(m, d), cc = m.sqrMagnitude - circle.WorldRadius * circle.WorldRadius;
				float disc = b * b - cc;
				if (disc < 0f) return -1f;
				float t = -b - (float)Math.Sqrt(disc);
				return t >= 0f ? t : -1f;
			}
			Bounds bd = c.bounds;
			float tmin = 0f, tmax = float.PositiveInfinity;
			for (int axis = 0; axis < 2; axis++)
			{
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				float lo = axis == 0 ? bd.min.x : bd.min.y, hi = axis == 0 ? bd.max.x : bd.max.y;
				if (Math.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return -1f; continue; }
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : -1f;
		}

		/// <summary>
		/// Overlap of two colliders: the normal points from b toward a, depth is how far a must move
		/// along it to separate, point lies on b's surface.
		/// </summary>
		static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth, out Vector2 point)
		{
			normal = Vector2.zero; depth = 0f; point = Vector2.zero;
			if (a is CircleCollider2D ca && b is CircleCollider2D cb)
			{
				Vector2 d = ca.Center - cb.Center;
				float r = ca.WorldRadius + cb.WorldRadius, m = d.magnitude;
				if (m >= r) return false;
				normal = m > 1e-6f ? d / m : Vector2.up;
				depth = r - m;
				point = cb.Center + normal * cb.WorldRadius;
				return true;
			}
			if (a is CircleCollider2D circle && b is BoxCollider2D box)
				return CircleBox(circle, box, out normal, out depth, out point);
			if (a is BoxCollider2D && b is CircleCollider2D c2)
			{
				bool hit = CircleBox(c2, (BoxCollider2D)a, out normal, out depth, out point);
				point -= normal * depth;
				normal = -normal;
				return hit;
			}
			// two boxes: the least overlap along the four sides' axes, up before right as for upright boxes
			BoxCollider2D x = (BoxCollider2D)a, y = (BoxCollider2D)b;
			depth = float.PositiveInfinity;
			foreach (Vector2 axis in new[] { x.Turn(Vector2.up), x.Turn(Vector2.right), y.Turn(Vector2.up), y.Turn(Vector2.right) })
			{
				float cx = Vector2.Dot(x.Center, axis), cy = Vector2.Dot(y.Center, axis), rx = x.Reach(axis), ry = y.Reach(axis);
				float o = Math.Min(cx + rx, cy + ry) - Math.Max(cx - rx, cy - ry);
				if (o <= 0f) return false;
				if (o < depth) { depth = o; normal = cx >= cy ? axis : -axis; }
			}
			Vector2 p = y.ToLocal(x.Center);
			Bounds l = y.Local;
			point = y.Center + y.Turn(new Vector2(Mathf.Clamp(p.x, l.min.x, l.max.x), Mathf.Clamp(p.y, l.min.y, l.max.y)));
			return true;
		}
		/// <summary>Circle against a box, worked out in the box's turned frame.</summary>
		static bool CircleBox(CircleCollider2D c, BoxCollider2D box, out Vector2 normal, out float depth, out Vector2 point)
		{
			bool hit = CircleBox(box.ToLocal(c.Center), c.WorldRadius, box.Local, out normal, out depth, out point);
			normal = box.Turn(normal);
			point = box.Center + box.Turn(point);
			return hit;
		}
		static bool CircleBox(Vector2 c, float r, Bounds box, out Vector2 normal, out float depth, out Vector2 point)
		{
			point = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
			Vector2 d = c - point;
			float m = d.magnitude;
			if (m > 1e-6f)
			{
				normal = d / m; depth = r - m;
				return m < r;
			}
			float left = c.x - box.min.x, right = box.max.x - c.x, down = c.y - box.min.y, top = box.max.y - c.y;
			float least = Math.Min(Math.Min(left, right), Math.Min(down, top));
			normal = least == left ? Vector2.left : least == right ? Vector2.right : least == down ? Vector2.down : Vector2.up;
			point = c + normal * least;
			depth = least + r;
			return true;
		}

		static void Tell(Collider2D self, string message, object arg)
		{
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour m && m.enabledState) World.Send(m, message, arg);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject)
				foreach (Component c in rb.gameObject.components.ToArray())
					if (c is MonoBehaviour m && m.enabledState) World.Send(m, message, arg);
		}

		/// <summary>One physics step: moves, then contacts, their messages and bounces.</summary>
		internal static void Step()
		{
			List<Collider2D> cols = Colliders();
			var moved = new HashSet<Rigidbody2D>();
			foreach (Collider2D c in cols)
			{
				Rigidbody2D rb = c.attachedRigidbody;
				if (rb != null && rb.Dynamic && moved.Add(rb))
					rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
			}
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if (a.IsDead || b.IsDead || !a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
					// Two kinematic bodies, or a kinematic and a static one, still collide and get
					// collision messages here, unlike Unity, which by default reports no such
					// contacts.
					if ((ra == null && rbb == null) || ra == rbb || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					if (!Overlap(a, b, out Vector2 n, out float depth, out Vector2 point)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					bool stay = touching.ContainsKey((a, b));
					now[(a, b)] = trigger;
					if (trigger)
					{
						Tell(a, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
						Tell(b, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", a);
						continue;
					}
					bool pushA = ra != null && ra.Dynamic && (rbb == null || !rbb.Dynamic || ra.mass <= rbb.mass);
					bool pushB = !pushA && rbb != null && rbb.Dynamic;
					if (pushA) Bounce(ra, n, depth);
					if (pushB) Bounce(rbb, -n, depth);
					Vector2 pb = point, pa = point - n * depth;
					Tell(a, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { point = pb } } });
					Tell(b, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { point = pa } } });
				}
			foreach (var pair in touching)
				if (!now.ContainsKey(pair.Key) && !pair.Key.Item1.IsDead && !pair.Key.Item2.IsDead)
				{
					string msg = pair.Value ? "OnTriggerExit2D" : "OnCollisionExit2D";
					Tell(pair.Key.Item1, msg, pair.Value ? (object)pair.Key.Item2 : new Collision2D { collider = pair.Key.Item2, contacts = new ContactPoint2D[1] });
					Tell(pair.Key.Item2, msg, pair.Value ? (object)pair.Key.Item1 : new Collision2D { collider = pair.Key.Item1, contacts = new ContactPoint2D[1] });
				}
			touching = now;
		}
		/// <summary>Pushes the body out along n and reflects the velocity that points into the other side.</summary>
		static void Bounce(Rigidbody2D rb, Vector2 n, float depth)
		{
			rb.transform.position += (Vector3)(n * (depth + 0.001f));
			float vn = Vector2.Dot(rb.velocity, n);
			// The whole velocity along n is reflected, so (0,-5) against n = up becomes (0,5);
			// Unity's default material has zero bounciness and stops that motion instead.
			if (vn < 0f) rb.velocity -= 2f * vn * n;
		}
	}
}
