// Stand-in for Unity 4.6's Rigidbody2D, Collider2D (Box, Circle, Edge, Polygon) and PhysicsMaterial2D: Aether.Physics2D bodies
// and fixtures, built from the components' settings while they are active and rebuilt when a setting or transform changes.
using System;
using System.Collections.Generic;
using System.Linq;
using nkast.Aether.Physics2D.Collision;
using nkast.Aether.Physics2D.Collision.Shapes;
using nkast.Aether.Physics2D.Common.Decomposition;
using nkast.Aether.Physics2D.Dynamics;
using AVector2 = nkast.Aether.Physics2D.Common.Vector2;
using Vertices = nkast.Aether.Physics2D.Common.Vertices;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public float mass = 1f, drag, angularDrag = 0.05f, gravityScale = 1f;
		[SerializeField] bool m_IsKinematic;
		[NonSerialized] internal Body body;
		[NonSerialized] internal bool massDirty;
		[NonSerialized] internal float appliedMass;
		[NonSerialized] internal Vector2 stepVelocity;
		[NonSerialized] Vector3 lastPosition;
		[NonSerialized] Quaternion lastRotation;
		[NonSerialized] bool customCenter;
		[NonSerialized] Vector2 center;
		[NonSerialized] float? targetRotation;

		/// <summary>
		/// Unity's Rigidbody2D lets velocity and angularVelocity be set as well as read. In this
		/// stub both are read-only.
		/// </summary>
		public Vector2 velocity { get { return body == null ? Vector2.zero : Physics2D.V(body.LinearVelocity); } }
		public float angularVelocity { get { return body == null ? 0f : body.AngularVelocity * Mathf.Rad2Deg; } }
		public float rotation { get { return body == null ? transform.eulerAngles.z : body.Rotation * Mathf.Rad2Deg; } }
		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set
			{
				m_IsKinematic = value;
				if (body == null) return;
				body.BodyType = value ? BodyType.Kinematic : BodyType.Dynamic;
				// Made kinematic, the body stops where it is.
				if (value) { body.LinearVelocity = AVector2.Zero; body.AngularVelocity = 0f; }
				massDirty = true;
			}
		}
		public Vector2 centerOfMass
		{
			get { return body != null && body.BodyType == BodyType.Dynamic ? Physics2D.V(body.LocalCenter) : center; }
			set
			{
				customCenter = true;
				center = value;
				if (body != null && body.BodyType == BodyType.Dynamic) body.LocalCenter = Physics2D.A(value);
			}
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (body == null) return;
			if (mode == ForceMode2D.Impulse) body.ApplyLinearImpulse(Physics2D.A(force)); else body.ApplyForce(Physics2D.A(force));
		}
		/// <summary>Unity 4's 2D torque is given in degrees, as its angular velocity is: it reaches the body in radians.</summary>
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (body == null) return;
			torque *= Mathf.Deg2Rad;
			if (mode == ForceMode2D.Impulse) body.ApplyAngularImpulse(torque); else body.ApplyTorque(torque);
		}
		/// <summary>Turns the body to the angle (degrees) in the next physics step.</summary>
		public void MoveRotation(float angle) { targetRotation = angle; }

		internal override void OnEngineStateChanged(bool activeAndEnabled)
		{
			if (activeAndEnabled) Physics2D.bodies.Add(this); else OnEngineDestroy();
		}
		internal override void OnEngineDestroy()
		{
			Physics2D.bodies.Remove(this);
			if (body != null && body.World != null) Physics2D.world.Remove(body);
			body = null;
		}

		// Creates the body, or moves it where code has put the transform since the physics last wrote it.
		internal void Sync()
		{
			Vector3 p = transform.position;
			Quaternion r = transform.rotation;
			if (body == null)
			{
				body = Physics2D.world.CreateBody(new AVector2(p.x, p.y), Physics2D.Angle(r), isKinematic ? BodyType.Kinematic : BodyType.Dynamic);
				body.Tag = this;
				massDirty = true;
			}
			else if (!Physics2D.Same(p, r, lastPosition, lastRotation)) body.SetTransform(new AVector2(p.x, p.y), Physics2D.Angle(r));
			lastPosition = p;
			lastRotation = r;
		}

		// Unity's mass is set, not summed: the colliders give the centre and the spread of the inertia, scaled to that mass.
		internal void ApplyMass()
		{
			massDirty = false;
			appliedMass = mass;
			if (body.BodyType != BodyType.Dynamic) return;
			body.ResetMassData();
			float m = body.Mass, inertia = body.Inertia;
			body.Mass = mass;
			if (m > 0f) body.Inertia = inertia * mass / m;
			if (customCenter) body.LocalCenter = Physics2D.A(center);
		}

		internal void BeforeStep()
		{
			body.LinearDamping = drag;
			body.AngularDamping = angularDrag;
			if (targetRotation.HasValue) { body.SetTransform(body.Position, targetRotation.Value * Mathf.Deg2Rad); targetRotation = null; }
			if (body.BodyType == BodyType.Dynamic && gravityScale != 1f) body.ApplyForce(Physics2D.world.Gravity * ((gravityScale - 1f) * body.Mass));
			stepVelocity = velocity;
		}

		internal void AfterStep()
		{
			transform.position = new Vector3(body.Position.X, body.Position.Y, lastPosition.z);
			transform.rotation = Quaternion.Euler(0f, 0f, body.Rotation * Mathf.Rad2Deg);
			lastPosition = transform.position;
			lastRotation = transform.rotation;
		}
	}

	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f, bounciness;
		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;
		[NonSerialized] internal List<Fixture> fixtures = new List<Fixture>();
		[NonSerialized] internal Rigidbody2D rb;
		[NonSerialized] internal bool live;
		[NonSerialized] Body attached, own;
		[NonSerialized] Vector3 ownPosition;
		[NonSerialized] Quaternion ownRotation;
		[NonSerialized] int key;

		public Bounds bounds
		{
			get
			{
				Physics2D.Sync();
				if (fixtures.Count == 0) return new Bounds(transform.position, Vector3.zero);
				AABB box = new AABB(new AVector2(float.MaxValue, float.MaxValue), new AVector2(float.MinValue, float.MinValue)), child;
				// From the body's placement now: the broad-phase boxes of a static body moved by code wait for the next step.
				nkast.Aether.Physics2D.Common.Transform xf;
				attached.GetTransform(out xf);
				foreach (Fixture f in fixtures)
					for (int i = 0; i < f.Shape.ChildCount; i++) { f.Shape.ComputeAABB(out child, ref xf, i); box.Combine(ref child); }
				return new Bounds(new Vector3(box.Center.X, box.Center.Y, transform.position.z), new Vector3(box.Width, box.Height, 0f));
			}
		}
		public bool OverlapPoint(Vector2 point)
		{
			Physics2D.Sync();
			AVector2 p = Physics2D.A(point);
			return fixtures.Any(f => f.TestPoint(ref p));
		}

		internal override void OnEngineStateChanged(bool activeAndEnabled)
		{
			if (activeAndEnabled) { live = true; Physics2D.colliders.Add(this); } else OnEngineDestroy();
		}
		internal override void OnEngineDestroy()
		{
			live = false;
			Physics2D.colliders.Remove(this);
			Clear();
			DropOwnBody();
		}
		void Clear()
		{
			if (attached != null && attached.World != null) foreach (Fixture f in fixtures) attached.Remove(f);
			fixtures.Clear();
			attached = null;
			if (rb != null) rb.massDirty = true;
			rb = null;
		}
		void DropOwnBody()
		{
			if (own != null && own.World != null) Physics2D.world.Remove(own);
			own = null;
		}

		// Joins the Rigidbody2D on this object or the nearest parent, or a static body of its own; rebuilds the
		// fixtures when the body, a setting or the scale or placement under the body has changed.
		internal void Sync()
		{
			Rigidbody2D r = null;
			for (Transform t = transform; t != null && r == null; t = t.parent) r = (Rigidbody2D)t.gameObject.components.Find(c => c is Rigidbody2D);
			Body target;
			HashCode h = new HashCode();
			if (r != null)
			{
				if (r.body == null) return;
				DropOwnBody();
				target = r.body;
				for (Transform t = transform; t != r.transform; t = t.parent) { h.Add(t.localPosition); h.Add(t.localRotation); h.Add(t.localScale); }
				h.Add(r.transform.lossyScale);
			}
			else
			{
				Vector3 p = transform.position;
				Quaternion q = transform.rotation;
				if (own == null) own = Physics2D.world.CreateBody(new AVector2(p.x, p.y), Physics2D.Angle(q), BodyType.Static);
				else if (!Physics2D.Same(p, q, ownPosition, ownRotation)) own.SetTransform(new AVector2(p.x, p.y), Physics2D.Angle(q));
				ownPosition = p;
				ownRotation = q;
				target = own;
				h.Add(transform.lossyScale);
			}
			h.Add(isTrigger);
			AddKey(ref h);
			int k = h.ToHashCode();
			if (k != key || target != attached || r != rb)
			{
				Clear();
				attached = target;
				rb = r;
				key = k;
				foreach (Shape s in Shapes(target, isTrigger ? 0f : 1f))
				{
					Fixture f = target.CreateFixture(s);
					f.Tag = this;
					f.IsSensor = isTrigger;
					fixtures.Add(f);
				}
				if (r != null) r.massDirty = true;
			}
			float friction = sharedMaterial != null ? sharedMaterial.friction : 0.4f, bounciness = sharedMaterial != null ? sharedMaterial.bounciness : 0f;
			if (fixtures.Count > 0 && (fixtures[0].Friction != friction || fixtures[0].Restitution != bounciness))
			{
				foreach (Fixture f in fixtures) { f.Friction = friction; f.Restitution = bounciness; }
				foreach (nkast.Aether.Physics2D.Dynamics.Contacts.Contact c in Physics2D.world.ContactList)
					if (c.FixtureA.Tag == (object)this || c.FixtureB.Tag == (object)this) { c.ResetFriction(); c.ResetRestitution(); }
			}
			// The layer is the fixtures' category; the layers it meets, from the collision matrix, their mask.
			Category layer = (Category)(1 << gameObject.layer), meets = (Category)~Physics2D.ignored[gameObject.layer];
			if (fixtures.Count > 0 && (fixtures[0].CollisionCategories != layer || fixtures[0].CollidesWith != meets))
				foreach (Fixture f in fixtures) { f.CollisionCategories = layer; f.CollidesWith = meets; }
		}

		internal abstract void AddKey(ref HashCode h);
		internal abstract IEnumerable<Shape> Shapes(Body body, float density);

		/// <summary>A point of this collider's local space in the body's space.</summary>
		internal AVector2 Local(Body body, Vector2 point) { return body.GetLocalPoint(Physics2D.A(transform.TransformPoint(point))); }

		internal static IEnumerable<Shape> Polygon(Vertices v, float density)
		{
			if (Math.Abs(v.GetSignedArea()) < 1E-06f) return new Shape[0];
			v.ForceCounterClockWise();
			if (v.Count <= nkast.Aether.Physics2D.Settings.MaxPolygonVertices && v.IsConvex()) return new Shape[] { new PolygonShape(v, density) };
			return Triangulate.ConvexPartition(v, TriangulationAlgorithm.Bayazit, true, 0.001f, false).Select(p => (Shape)new PolygonShape(p, density));
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one, center;

		internal override void AddKey(ref HashCode h) { h.Add(size); h.Add(center); }
		internal override IEnumerable<Shape> Shapes(Body body, float density)
		{
			Vector2 e = size * 0.5f;
			return Polygon(new Vertices { Local(body, center - e), Local(body, center + new Vector2(e.x, -e.y)), Local(body, center + e), Local(body, center + new Vector2(-e.x, e.y)) }, density);
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;

		internal override void AddKey(ref HashCode h) { h.Add(radius); h.Add(center); }
		internal override IEnumerable<Shape> Shapes(Body body, float density)
		{
			Vector3 s = transform.lossyScale;
			yield return new CircleShape(radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)), density) { Position = Local(body, center) };
		}
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override void AddKey(ref HashCode h) { h.Add(points); }
		internal override IEnumerable<Shape> Shapes(Body body, float density)
		{
			if (points != null && points.Length >= 2) yield return new ChainShape(new Vertices(points.Select(p => Local(body, p))), false);
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points;

		internal override void AddKey(ref HashCode h) { h.Add(points); }
		internal override IEnumerable<Shape> Shapes(Body body, float density)
		{
			return points != null && points.Length >= 3 ? Polygon(new Vertices(points.Select(p => Local(body, p))), density) : new Shape[0];
		}
	}
}
