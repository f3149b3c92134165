// Stand-in for Unity 4.6's 2D physics world (Physics2D, LayerMask, RaycastHit2D, Collision2D, ContactPoint2D, ForceMode2D),
// handed on to Aether.Physics2D; plus the bare 3D Collider / Rigidbody types behind Unity 4's shortcuts.
using System;
using System.Collections.Generic;
using System.Linq;
using nkast.Aether.Physics2D.Collision;
using nkast.Aether.Physics2D.Collision.Shapes;
using nkast.Aether.Physics2D.Dynamics;
using nkast.Aether.Physics2D.Dynamics.Contacts;
using AVector2 = nkast.Aether.Physics2D.Common.Vector2;
using ATransform = nkast.Aether.Physics2D.Common.Transform;
using FixedPoints = nkast.Aether.Physics2D.Common.FixedArray2<nkast.Aether.Physics2D.Common.Vector2>;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = -1;
		internal static readonly World world = new World(new AVector2(0f, -9.81f));
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Joint2D> joints = new List<Joint2D>();
		internal static readonly int[] ignored = new int[32];
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Body ground;
		const float FarAway = 100000f;

		public static Vector2 gravity { get { return V(world.Gravity); } set { world.Gravity = A(value); } }

		/// <summary>The project's layer collision matrix (Unity keeps it in the project settings; the host sets it).</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) { ignored[layer1] |= 1 << layer2; ignored[layer2] |= 1 << layer1; }
			else { ignored[layer1] &= ~(1 << layer2); ignored[layer2] &= ~(1 << layer1); }
		}

		internal static AVector2 A(Vector2 v) { return new AVector2(v.x, v.y); }
		internal static Vector2 V(AVector2 v) { return new Vector2(v.X, v.Y); }
		internal static float Angle(Quaternion q) { return q.eulerAngles.z * Mathf.Deg2Rad; }
		internal static bool Same(Vector3 p, Quaternion q, Vector3 p2, Quaternion q2) { return p.x == p2.x && p.y == p2.y && p.z == p2.z && q.x == q2.x && q.y == q2.y && q.z == q2.z && q.w == q2.w; }
		internal static Body Ground { get { return ground ?? (ground = world.CreateBody(AVector2.Zero, 0f, BodyType.Static)); } }

		/// <summary>An empty world with default settings, for Engine.Reset (which forgets objects without destroying them).</summary>
		internal static void Reset()
		{
			foreach (Joint2D j in joints.ToList()) j.OnEngineDestroy();
			foreach (Collider2D c in colliders.ToList()) c.OnEngineDestroy();
			foreach (Rigidbody2D rb in bodies.ToList()) rb.OnEngineDestroy();
			touching.Clear();
			Array.Clear(ignored, 0, ignored.Length);
			world.Gravity = new AVector2(0f, -9.81f);
		}

		/// <summary>Brings the world up to date with the scene: new or changed bodies, colliders and joints, transforms moved by code.</summary>
		internal static void Sync()
		{
			foreach (Rigidbody2D rb in bodies) rb.Sync();
			foreach (Collider2D c in colliders) c.Sync();
			foreach (Rigidbody2D rb in bodies) if (rb.massDirty || rb.mass != rb.appliedMass) rb.ApplyMass();
			foreach (Joint2D j in joints) j.Sync();
		}

		/// <summary>One fixed step, run by the frame loop after FixedUpdate: step the world, move the transforms, send the contact messages.</summary>
		internal static void Simulate(float dt)
		{
			Sync();
			foreach (Rigidbody2D rb in bodies) rb.BeforeStep();
			world.Step(dt);
			foreach (Rigidbody2D rb in bodies.OrderBy(b => Depth(b.transform)).ToList()) rb.AfterStep();
			Report();
		}
		static int Depth(Transform t) { int d = 0; for (; t.parent != null; t = t.parent) d++; return d; }

		static void Report()
		{
			Dictionary<(Collider2D, Collider2D), List<ContactPoint2D>> now = new Dictionary<(Collider2D, Collider2D), List<ContactPoint2D>>();
			foreach (Contact c in world.ContactList)
			{
				if (!c.IsTouching) continue;
				Collider2D a = (Collider2D)c.FixtureA.Tag, b = (Collider2D)c.FixtureB.Tag;
				AVector2 normal; FixedPoints points;
				c.GetWorldManifold(out normal, out points);
				if (a.id > b.id) { Collider2D t = a; a = b; b = t; normal = -normal; }
				List<ContactPoint2D> list;
				if (!now.TryGetValue((a, b), out list)) now[(a, b)] = list = new List<ContactPoint2D>();
				for (int i = 0; i < c.Manifold.PointCount; i++) list.Add(new ContactPoint2D { point = V(points[i]), normal = V(normal) });
			}
			HashSet<(Collider2D, Collider2D)> was = touching;
			touching = new HashSet<(Collider2D, Collider2D)>(now.Keys);
			foreach (KeyValuePair<(Collider2D, Collider2D), List<ContactPoint2D>> p in now)
				Deliver(p.Key.Item1, p.Key.Item2, was.Contains(p.Key) ? "Stay" : "Enter", p.Value);
			foreach ((Collider2D, Collider2D) p in was)
				if (!touching.Contains(p) && p.Item1.live && p.Item2.live) Deliver(p.Item1, p.Item2, "Exit", new List<ContactPoint2D>());
		}

		// Normals in points run from a to b; each side gets them pointing at itself.
		static void Deliver(Collider2D a, Collider2D b, string phase, List<ContactPoint2D> points)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, "OnTrigger" + phase + "2D", b);
				Send(b, "OnTrigger" + phase + "2D", a);
				return;
			}
			Send(a, "OnCollision" + phase + "2D", new Collision2D(b, a, points.Select(p => new ContactPoint2D { point = p.point, normal = -p.normal }).ToArray()));
			Send(b, "OnCollision" + phase + "2D", new Collision2D(a, b, points.ToArray()));
		}
		static void Send(Collider2D c, string message, object arg)
		{
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (c.rb != null && c.rb.gameObject != c.gameObject) c.rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Unity 4.6's Raycast, RaycastAll and OverlapCircle also take minDepth and maxDepth to
		/// filter colliders by z. These have no depth filter, so a collider at any z can be hit.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, distance, layerMask).FirstOrDefault();
		}
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, distance, layerMask).ToArray();
		}

		// Colliders holding the origin are hit there first (a zero-length ray is a point query), then those along the ray, nearest first.
		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Sync();
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			AVector2 o = A(origin);
			Vector2 d = direction.normalized;
			world.QueryAABB(f =>
			{
				if (f.TestPoint(ref o)) hits.Add(new RaycastHit2D { collider = (Collider2D)f.Tag, point = origin, normal = -d });
				return true;
			}, new AABB(o, o));
			float length = Mathf.Min(distance, FarAway);
			if (d != Vector2.zero && length > 0f)
				world.RayCast((f, p, n, fraction) =>
				{
					hits.Add(new RaycastHit2D { collider = (Collider2D)f.Tag, point = V(p), normal = V(n), distance = fraction * length, fraction = fraction * length / distance });
					return 1f;
				}, o, o + A(d * length));
			return hits.Where(h => (layerMask & 1 << h.collider.gameObject.layer) != 0).GroupBy(h => h.collider)
				.Select(g => g.OrderBy(h => h.distance).First()).OrderBy(h => h.distance).ToList();
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
		}
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			Sync();
			List<Collider2D> found = new List<Collider2D>();
			CircleShape circle = new CircleShape(radius, 0f);
			ATransform at = new ATransform(A(point), 0f);
			world.QueryAABB(f =>
			{
				Collider2D c = (Collider2D)f.Tag;
				ATransform bt;
				f.Body.GetTransform(out bt);
				if ((layerMask & 1 << c.gameObject.layer) == 0 || found.Contains(c)) return true;
				for (int i = 0; i < f.Shape.ChildCount; i++)
					if (Collision.TestOverlap(circle, 0, f.Shape, i, ref at, ref bt)) { found.Add(c); break; }
				return true;
			}, new AABB(A(point), 2f * radius, 2f * radius));
			return found.ToArray();
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then the game's own (the names its masks use) from slot 8; tokens and items sit on 16.
		static readonly string[] names = {
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			"Magnet", "Wheel", "Frame", "Head", "NewDude", "Scroll", "AiWheel", "AiFrame",
			"Token", "AiHead", "PickupBasket", "BackCounterArea", "Sacks", "MovingObstacles", "Terrain", null,
			null, null, null, null, null, null, null, null };
		[SerializeField] int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) { int layer = NameToLayer(n); if (layer != -1) mask |= 1 << layer; }
			return mask;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance, fraction;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public struct ContactPoint2D
	{
		public Vector2 point, normal;
	}

	/// <summary>One side's view of a contact: the other collider (reported through its rigidbody when it has one) and the touch points.</summary>
	public class Collision2D
	{
		public readonly Collider2D collider;
		public readonly ContactPoint2D[] contacts;
		public readonly Vector2 relativeVelocity;

		internal Collision2D(Collider2D other, Collider2D self, ContactPoint2D[] contacts)
		{
			collider = other;
			this.contacts = contacts;
			relativeVelocity = Velocity(other) - Velocity(self);
		}
		static Vector2 Velocity(Collider2D c) { return c.rb != null ? c.rb.stepVelocity : Vector2.zero; }

		public Rigidbody2D rigidbody { get { return collider.rb; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	// Unity 4's component shortcuts name these; the game calls nothing on them.
	public class Collider : Component { }
	public class Rigidbody : Component { }
}
