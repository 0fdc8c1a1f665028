// Stand-in for the engine (UnityEngine): plain 2D physics - bodies under gravity, boxes to land on, trigger and collision messages, circle queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A body the physics step moves: gravity and velocity when dynamic, velocity only when kinematic.
	/// </summary>
	public class Rigidbody2D : Component
	{
		Vector2 m_velocity;
		float m_gravityScale = 1f;
		float m_mass = 1f;
		bool m_isKinematic;
		bool m_hasMoveTarget;
		Vector2 m_moveTarget;

		public Vector2 velocity
		{
			get { return m_velocity; }
			set { m_velocity = value; }
		}

		public float gravityScale
		{
			get { return m_gravityScale; }
			set { m_gravityScale = value; }
		}

		public float mass
		{
			get { return m_mass; }
			set { m_mass = value; }
		}

		public bool isKinematic
		{
			get { return m_isKinematic; }
			set { m_isKinematic = value; }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>
		/// The body goes to the position in the next physics step (instead of moving by its velocity).
		/// </summary>
		public void MovePosition(Vector2 position)
		{
			m_moveTarget = position;
			m_hasMoveTarget = true;
		}

		/// <summary>Where the next step puts the body: the MovePosition target, else the velocity's way.</summary>
		internal Vector2 NextPosition(float dt)
		{
			if (m_hasMoveTarget)
			{
				m_hasMoveTarget = false;
				return m_moveTarget;
			}
			return position + m_velocity * dt;
		}

		/// <summary>
		/// A force over one fixed step; kinematic bodies take no forces.
		/// </summary>
		public void AddForce(Vector2 force)
		{
			if (!m_isKinematic)
			{
				m_velocity += force / m_mass * Time.fixedDeltaTime;
			}
		}
	}

	public class Collider2D : Behaviour
	{
		bool m_isTrigger;
		Vector2 m_offset;

		public bool isTrigger
		{
			get { return m_isTrigger; }
			set { m_isTrigger = value; }
		}

		public Vector2 offset
		{
			get { return m_offset; }
			set { m_offset = value; }
		}

		/// <summary>
		/// The body this collider moves with: the nearest Rigidbody2D on its object or a parent.
		/// </summary>
		internal Rigidbody2D FindBody()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Rigidbody2D body = t.GetComponent<Rigidbody2D>();
				if (body != null)
				{
					return body;
				}
			}
			return null;
		}

		internal virtual Vector2 LocalSize
		{
			get { return Vector2.zero; }
		}

		/// <summary>
		/// The world box: centred on the transform (plus offset), sized by the lossy scale.
		/// </summary>
		internal Physics2D.Box WorldBox()
		{
			Transform t = transform;
			Vector3 centre = t.TransformPoint(new Vector3(m_offset.x, m_offset.y, 0f));
			Vector3 scale = t.lossyScale;
			Vector2 size = LocalSize;
			float halfW = Mathf.Abs(size.x * scale.x) * 0.5f;
			float halfH = Mathf.Abs(size.y * scale.y) * 0.5f;
			return new Physics2D.Box(centre.x - halfW, centre.y - halfH, centre.x + halfW, centre.y + halfH);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 m_size = new Vector2(1f, 1f);

		public Vector2 size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		internal override Vector2 LocalSize
		{
			get { return m_size; }
		}
	}

	/// <summary>
	/// What OnCollision*2D receives: the other collider and its object (its body's object when it has one).
	/// </summary>
	public class Collision2D
	{
		Collider2D m_collider;
		Rigidbody2D m_rigidbody;

		internal Collision2D(Collider2D collider, Rigidbody2D rigidbody)
		{
			m_collider = collider;
			m_rigidbody = rigidbody;
		}

		public Collider2D collider
		{
			get { return m_collider; }
		}

		public GameObject gameObject
		{
			get { return m_rigidbody != null ? m_rigidbody.gameObject : m_collider.gameObject; }
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>How far (world units) solid boxes may stand apart and still touch.</summary>
		const float k_ContactSlop = 0.01f;
		/// <summary>How far below a top a falling box may have been and still land on it.</summary>
		const float k_LandSlop = 0.05f;

		static Vector2 m_gravity = new Vector2(0f, -9.81f);
		static Dictionary<Pair, bool> m_contacts = new Dictionary<Pair, bool>();

		public static Vector2 gravity
		{
			get { return m_gravity; }
			set { m_gravity = value; }
		}

		static int[] m_ignoredLayers = new int[32];

		/// <summary>The project's layer collision matrix: boxes on the two layers send each other no contact messages.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			m_ignoredLayers[layer1] = ignore ? m_ignoredLayers[layer1] | (1 << layer2) : m_ignoredLayers[layer1] & ~(1 << layer2);
			m_ignoredLayers[layer2] = ignore ? m_ignoredLayers[layer2] | (1 << layer1) : m_ignoredLayers[layer2] & ~(1 << layer1);
		}

		internal struct Box
		{
			public float xMin, yMin, xMax, yMax;

			public Box(float xMin, float yMin, float xMax, float yMax)
			{
				this.xMin = xMin;
				this.yMin = yMin;
				this.xMax = xMax;
				this.yMax = yMax;
			}

			public bool Overlaps(Box o, float slop)
			{
				return xMin < o.xMax + slop && o.xMin < xMax + slop && yMin < o.yMax + slop && o.yMin < yMax + slop;
			}

			public bool HitsCircle(Vector2 p, float r)
			{
				float dx = p.x - Mathf.Clamp(p.x, xMin, xMax);
				float dy = p.y - Mathf.Clamp(p.y, yMin, yMax);
				return dx * dx + dy * dy <= r * r;
			}
		}

		/// <summary>A collider with its body and world box for one step.</summary>
		struct Entry
		{
			public Collider2D collider;
			public Rigidbody2D body;
			public Box box;
		}

		/// <summary>Two colliders in contact, kept in a fixed order and compared by reference.</summary>
		struct Pair : IEquatable<Pair>
		{
			public readonly Collider2D a, b;

			public Pair(Collider2D x, Collider2D y)
			{
				bool swap = x.GetInstanceID() > y.GetInstanceID();
				a = swap ? y : x;
				b = swap ? x : y;
			}

			public bool Equals(Pair o)
			{
				return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b);
			}

			public override bool Equals(object o)
			{
				return o is Pair && Equals((Pair)o);
			}

			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			foreach (Collider2D c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.WorldBox().HitsCircle(point, radius))
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Fills results with the boxes the circle touches; slots past the count are left as they were.
		/// </summary>
		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			int count = 0;
			foreach (Collider2D c in LiveColliders())
			{
				if (count >= results.Length)
				{
					break;
				}
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.WorldBox().HitsCircle(point, radius))
				{
					results[count++] = c;
				}
			}
			return count;
		}

		/// <summary>
		/// One physics step: bodies move, falling bodies land on solid boxes, then the contact messages go out.
		/// </summary>
		public static void Simulate(float dt)
		{
			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (body.gameObject.activeInHierarchy)
				{
					bodies.Add(body);
				}
			}

			Dictionary<Rigidbody2D, float> moved = new Dictionary<Rigidbody2D, float>();
			foreach (Rigidbody2D body in bodies)
			{
				if (!body.isKinematic)
				{
					body.velocity += m_gravity * body.gravityScale * dt;
				}
				Vector2 from = body.position;
				Vector2 to = body.NextPosition(dt);
				if (to.x != from.x || to.y != from.y)
				{
					body.position = to;
				}
				if (!body.isKinematic)
				{
					moved[body] = to.y - from.y;
				}
			}

			List<Entry> entries = Entries();
			Land(entries, moved);
			entries = Entries();
			Contacts(entries);
		}

		/// <summary>
		/// A dynamic body that is not rising and has just come down through the top of a solid box that no
		/// dynamic body carries is put back on that top with its fall stopped. Rising bodies pass through.
		/// </summary>
		static void Land(List<Entry> entries, Dictionary<Rigidbody2D, float> moved)
		{
			foreach (KeyValuePair<Rigidbody2D, float> m in moved)
			{
				Rigidbody2D body = m.Key;
				if (body.velocity.y > 0f)
				{
					continue;
				}
				float lift = 0f;
				bool landed = false;
				foreach (Entry e in entries)
				{
					if (e.body != body || e.collider.isTrigger)
					{
						continue;
					}
					float wasBottom = e.box.yMin - m.Value;
					foreach (Entry s in entries)
					{
						if (s.collider.isTrigger || (s.body != null && !s.body.isKinematic))
						{
							continue;
						}
						if (e.box.xMin < s.box.xMax && s.box.xMin < e.box.xMax && e.box.yMin < s.box.yMax
							&& wasBottom >= s.box.yMax - k_LandSlop)
						{
							lift = Mathf.Max(lift, s.box.yMax - e.box.yMin);
							landed = true;
						}
					}
				}
				if (landed)
				{
					body.position = body.position + new Vector2(0f, lift);
					body.velocity = new Vector2(body.velocity.x, 0f);
				}
			}
		}

		/// <summary>
		/// Enter/Stay/Exit messages per pair of overlapping boxes. A pair needs a body on one side; trigger
		/// messages when either box is a trigger, collision messages (which need a dynamic body) otherwise.
		/// </summary>
		static void Contacts(List<Entry> entries)
		{
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			for (int i = 0; i < entries.Count; i++)
			{
				Entry x = entries[i];
				for (int j = i + 1; j < entries.Count; j++)
				{
					Entry y = entries[j];
					if (ReferenceEquals(x.body, y.body) || (m_ignoredLayers[x.collider.gameObject.layer] & (1 << y.collider.gameObject.layer)) != 0)
					{
						continue;
					}
					bool trigger = x.collider.isTrigger || y.collider.isTrigger;
					if (!trigger && !IsDynamic(x.body) && !IsDynamic(y.body))
					{
						continue;
					}
					if (x.box.Overlaps(y.box, trigger ? 0f : k_ContactSlop))
					{
						now[new Pair(x.collider, y.collider)] = trigger;
					}
				}
			}

			Dictionary<Pair, bool> before = m_contacts;
			m_contacts = now;
			foreach (KeyValuePair<Pair, bool> p in now)
			{
				bool had;
				bool stay = before.TryGetValue(p.Key, out had) && had == p.Value;
				if (p.Value)
				{
					SendBoth(p.Key, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", true);
				}
				else
				{
					SendBoth(p.Key, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", false);
				}
			}
			foreach (KeyValuePair<Pair, bool> p in before)
			{
				bool has;
				if (!now.TryGetValue(p.Key, out has) || has != p.Value)
				{
					SendBoth(p.Key, p.Value ? "OnTriggerExit2D" : "OnCollisionExit2D", p.Value);
				}
			}
		}

		static bool IsDynamic(Rigidbody2D body)
		{
			return body != null && !body.isKinematic;
		}

		static void SendBoth(Pair p, string message, bool trigger)
		{
			SendTo(p.a, p.b, message, trigger);
			SendTo(p.b, p.a, message, trigger);
		}

		/// <summary>
		/// Tells the collider's object, and its body's object if that is another one, about the other collider.
		/// </summary>
		static void SendTo(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (!self || !self.gameObject.activeInHierarchy || !other)
			{
				return;
			}
			Rigidbody2D otherBody = other.FindBody();
			object arg = trigger ? (object)other : new Collision2D(other, otherBody);
			GameObject go = self.gameObject;
			Send(go, message, arg);
			Rigidbody2D body = self.FindBody();
			if (body != null && body.gameObject != go)
			{
				Send(body.gameObject, message, arg);
			}
		}

		/// <summary>
		/// Calls the named method (private ones too) on every MonoBehaviour of the object, disabled ones too, as the engine does.
		/// </summary>
		static void Send(GameObject go, string message, object arg)
		{
			if (!go || !go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (mb && go.activeInHierarchy)
				{
					mb.Send(message, arg);
				}
			}
		}

		/// <summary>Enabled colliders on active objects.</summary>
		static List<Collider2D> LiveColliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c && c.enabled && c.gameObject.activeInHierarchy)
				{
					list.Add(c);
				}
			}
			return list;
		}

		static List<Entry> Entries()
		{
			List<Entry> entries = new List<Entry>();
			foreach (Collider2D c in LiveColliders())
			{
				entries.Add(new Entry { collider = c, body = c.FindBody(), box = c.WorldBox() });
			}
			return entries;
		}
	}
}
