// Stand-in for Unity 4.6's 2D joints (Joint2D, AnchoredJoint2D, WheelJoint2D, HingeJoint2D, JointMotor2D, JointSuspension2D):
// Aether.Physics2D wheel and revolute joints between this object's Rigidbody2D and the connected one (or the world).
using System;
using nkast.Aether.Physics2D.Dynamics;
using nkast.Aether.Physics2D.Dynamics.Joints;
using AVector2 = nkast.Aether.Physics2D.Common.Vector2;

namespace UnityEngine
{
	public struct JointMotor2D
	{
		public float motorSpeed, maxMotorTorque;
	}

	public struct JointSuspension2D
	{
		public float dampingRatio, frequency, angle;
	}

	public abstract class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		[NonSerialized] internal Joint joint;

		internal override void OnEngineStateChanged(bool activeAndEnabled)
		{
			if (activeAndEnabled) Physics2D.joints.Add(this); else OnEngineDestroy();
		}
		internal override void OnEngineDestroy()
		{
			Physics2D.joints.Remove(this);
			Drop();
		}
		void Drop()
		{
			if (joint != null && joint.World != null) Physics2D.world.Remove(joint);
			joint = null;
		}

		// (Re)joins the two bodies when either has been (re)made or the connected body changed.
		internal void Sync()
		{
			Rigidbody2D own = GetComponent<Rigidbody2D>();
			Body a = own != null ? own.body : null, b = connectedBody != null ? connectedBody.body : Physics2D.Ground;
			if (a == null || b == null) { Drop(); return; }
			if (joint != null && joint.World != null && joint.BodyA == a && joint.BodyB == b) return;
			Drop();
			joint = Create(a, b);
			Physics2D.world.Add(joint);
			Apply();
		}
		internal abstract Joint Create(Body a, Body b);
		internal virtual void Apply() { }
	}

	public abstract class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor, connectedAnchor;

		// The anchors in world space: this object's local anchor, and the connected body's (or a world point).
		internal AVector2 WorldAnchor { get { return Physics2D.A(transform.TransformPoint(anchor)); } }
		internal AVector2 ConnectedLocalAnchor(Body b)
		{
			return connectedBody != null ? b.GetLocalPoint(Physics2D.A(connectedBody.transform.TransformPoint(connectedAnchor))) : Physics2D.A(connectedAnchor);
		}
	}

	public sealed class HingeJoint2D : AnchoredJoint2D
	{
		internal override Joint Create(Body a, Body b) { return new RevoluteJoint(a, b, a.GetLocalPoint(WorldAnchor), ConnectedLocalAnchor(b)); }
	}

	public sealed class WheelJoint2D : AnchoredJoint2D
	{
		[SerializeField] bool m_UseMotor;
		[SerializeField] JointMotor2D m_Motor = new JointMotor2D { maxMotorTorque = 10000f };
		[SerializeField] JointSuspension2D m_Suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };

		public bool useMotor { get { return m_UseMotor; } set { m_UseMotor = value; Apply(); } }
		/// <summary>motorSpeed in degrees per second of the connected body against this one.</summary>
		public JointMotor2D motor { get { return m_Motor; } set { m_Motor = value; Apply(); } }
		/// <summary>angle: the direction of travel, in degrees in this body's space.</summary>
		public JointSuspension2D suspension { get { return m_Suspension; } set { m_Suspension = value; Apply(); } }

		internal override Joint Create(Body a, Body b)
		{
			WheelJoint j = new WheelJoint(a, b, WorldAnchor, a.GetWorldVector(new AVector2(0f, 1f)), true);
			j.LocalAnchorB = ConnectedLocalAnchor(b);
			return j;
		}
		internal override void Apply()
		{
			WheelJoint j = joint as WheelJoint;
			if (j == null || j.World == null) return;
			float angle = m_Suspension.angle * Mathf.Deg2Rad;
			j.Axis = j.BodyA.GetWorldVector(new AVector2((float)Math.Cos(angle), (float)Math.Sin(angle)));
			j.Frequency = m_Suspension.frequency;
			j.DampingRatio = m_Suspension.dampingRatio;
			j.MotorEnabled = m_UseMotor;
			j.MotorSpeed = m_Motor.motorSpeed * Mathf.Deg2Rad;
			j.MaxMotorTorque = m_Motor.maxMotorTorque;
		}
	}
}
