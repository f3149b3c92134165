/*
 * Drives the AI car each physics step from the signed Direction value and publishes its speed and
 * wheel spin to the static AiCarInfo. Start reads the wheel joints, loads boss settings for the
 * current episode into carSettings, and copies suspension and tire friction onto the joints and
 * tire material. FixedUpdate then pushes or spins the body, ramps frontAccelerator, and computes
 * motor speeds into cached motor copies that are written back to the joints at the end of the
 * step. With Direction at zero it instead steers the body back toward level and returns early. The
 * air flags it reads are set by AiTire.
 */
using UnityEngine;

public class AiCar : MonoBehaviour
{
    /// <summary>
    /// Filled by BaseCarSettings.GetBossSettings in Start. torque sets motor speed, speedMultiplier
    /// caps the ground push, spinMultiplier scales air spin and righting, and stabilizer scales a
    /// speed-dependent tilt impulse.
    /// </summary>
    public struct CarSettings
    {
        public float maxTorque;
        public float maxSpeed;
        public float torque;
        public float speedMultiplier;
        public float spinMultiplier;
        public float suspensionFrequency;
        public float suspensionDamp;
        public float tire;
        public float stabilizer;
    }

    /// <summary>
    /// Cache behind the instance property, filled by a scene search whenever it is null.
    /// </summary>
    private static AiCar _instance;

    public float Direction;
    public int DamageStage;
    public Transform centerOfMass;
    private bool _isFarting;
    private Enums.Direction lastDirection;
    /// <summary>
    /// Ramp factor that scales motor speed. It grows by Time.deltaTime on each driving step, so
    /// full power comes after about one second, and it is reset to 0 when pushing against the
    /// motion or idling.
    /// </summary>
    private float frontAccelerator;
    private float speedMultiplier;
    private float spinMultiplier;
    private float suspensionMultiplier;
    private float tireMultiplier;
    private bool throttle;
    private Rigidbody2D myRigidBody2D;
    private Rigidbody2D tireRigidBody2D;
    private WheelJoint2D[] wheelJoints;
    private JointSuspension2D frontSuspension;
    private JointSuspension2D rearSuspension;
    /// <summary>
    /// JointMotor2D is a value type, so changes to these copies only take effect when they are
    /// assigned back to wheelJoints near the end of FixedUpdate.
    /// </summary>
    private JointMotor2D motorBack;
    private JointMotor2D motorFront;
    private PhysicsMaterial2D gripTire;
    private PhysicsMaterial2D tire;
    private AiCar.CarSettings carSettings;
    private AiBossBase _aiBossBase;

    public static AiCar instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AiCar>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Setting true schedules FartDisabler three seconds later, which clears the flag again.
    /// Setting false schedules nothing.
    /// </summary>
    public bool IsFarting
    {
        get
        {
            return this._isFarting;
        }
        set
        {
            this._isFarting = value;
            if (value)
            {
                base.Invoke("FartDisabler", 3f);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Copied again every FixedUpdate, so moving the marker at runtime also moves the physics
        // center of mass.
        this.rigidbody2D.centerOfMass = this.centerOfMass.transform.localPosition;
        // The order of the components sets their roles: element 0 is treated as the front wheel
        // and element 1 as the rear, so at least two joints are required.
        this.wheelJoints = this.gameObject.GetComponents<WheelJoint2D>();
        this.motorFront = this.wheelJoints[0].motor;
        this.motorBack = this.wheelJoints[1].motor;
        this.myRigidBody2D = this.rigidbody2D;
        this.tireRigidBody2D = this.transform.parent.FindChild("Front Tire").rigidbody2D;
        // The friction change below edits the shared material, so every collider using that
        // material is affected.
        this.tire = GameObject.FindGameObjectWithTag("front_tire_ai").collider2D.sharedMaterial;
        this.carSettings = new AiCar.CarSettings();

        new BaseCarSettings().GetBossSettings(ref this.carSettings, GameInfo.CurrentEpisodeData.Code);

        AiCarInfo.MaxRPM = carSettings.maxTorque;
        AiCarInfo.MaxSpeed = carSettings.maxSpeed;

        // Suspension is a struct as well, so each one is read, changed and assigned back;
        // otherwise the joints keep their old values.
        this.frontSuspension = this.wheelJoints[0].suspension;
        this.rearSuspension = this.wheelJoints[1].suspension;
        this.frontSuspension.frequency = this.carSettings.suspensionFrequency;
        this.rearSuspension.frequency = this.carSettings.suspensionFrequency;
        this.frontSuspension.dampingRatio = this.carSettings.suspensionDamp;
        this.rearSuspension.dampingRatio = this.carSettings.suspensionDamp;
        this.wheelJoints[0].suspension = this.frontSuspension;
        this.wheelJoints[1].suspension = this.rearSuspension;

        this.tire.friction = this.carSettings.tire;

        this._aiBossBase = this.GetComponent<AiBossBase>();
    }

    void FixedUpdate()
    {
        this.rigidbody2D.centerOfMass = this.centerOfMass.transform.localPosition;

        // Telemetry is written before the pause check, so it stays current even on steps that
        // apply no force.
        AiCarInfo.RPM = this.tireRigidBody2D.angularVelocity;
        AiCarInfo.Speed = this.myRigidBody2D.velocity.magnitude;

        if (GameManager.IsPaused && GameManager.IsDead)
        {
            return;
        }

        if (this.Direction != 0f)
        {
            
            // When any air flag is set, Direction becomes a spin impulse. For example,
            // spinMultiplier 2 with Direction 1 gives about 6.28 per step.
            if (AiCarInfo.isAir || AiCarInfo.isRearAir || AiCarInfo.isFrontAir)
            {
                this.myRigidBody2D.AddTorque(this.carSettings.spinMultiplier * Mathf.PI * this.Direction, ForceMode2D.Impulse);
            }
            else
            {
                // The ground push falls linearly with horizontal speed. With speedMultiplier 40, a
                // car at rest gets 40, at 20 it gets 20, and at 40 or more it gets 0, because Lerp
                // clamps t to 1.
                float driveForce = Mathf.Lerp(this.carSettings.speedMultiplier, 0f, Mathf.Abs(this.myRigidBody2D.velocity.x) / this.carSettings.speedMultiplier);
                this.myRigidBody2D.AddForce(Vector2.right * this.Direction * driveForce);
                // Tilt impulse proportional to horizontal velocity. For example, stabilizer 1 at
                // 10 units/s gives about 0.39.
                rigidbody2D.AddTorque(carSettings.stabilizer * Mathf.PI * myRigidBody2D.velocity.x * 0.0125f, ForceMode2D.Impulse);
            }
            
        }

        if (IsFarting)
        {
            // While boosting, this adds a fixed force along the car's right axis plus lift, and
            // half the air spin impulse in the current Direction.
            this.myRigidBody2D.AddForce(transform.right * 500f + Vector3.up * 350f);
            this.myRigidBody2D.AddTorque(this.carSettings.spinMultiplier * Mathf.PI * this.Direction * 0.5f, ForceMode2D.Impulse);
        }

        if (this.Direction > 0f)
        {
            this.throttle = false;

            this.frontAccelerator += Time.deltaTime;
            // The ramp is clamped to 1, and it jumps straight to 1 whenever the car is fully
            // airborne.
            if (this.frontAccelerator > 1f || AiCarInfo.isAir)
            {
                this.frontAccelerator = 1f;
            }

            if (this.myRigidBody2D.velocity.x >= -2f)
            {
                // Screeching is flagged while the rear wheel is grounded and forward speed is
                // below 30.
                if (AiCarInfo.isRearAir || this.myRigidBody2D.velocity.x >= 30f)
                {
                    AiCarInfo.isScreeching = false;
                }
                else
                {
                    AiCarInfo.isScreeching = true;
                }
                
                // The rear motor runs at 70 percent of the front. For example, torque 1000, ramp
                // 0.5 and boss multiplier 1 give rear 350 and front 500.
                this.motorBack.motorSpeed = this.carSettings.torque * this.frontAccelerator * 0.7f * _aiBossBase.speedMultiplier;
                this.motorFront.motorSpeed = this.carSettings.torque * this.frontAccelerator * _aiBossBase.speedMultiplier;


            }
            else if (this.myRigidBody2D.velocity.x < -2f)
            {
                this.motorBack.motorSpeed = 0f;
                this.motorFront.motorSpeed = 0f;
                this.frontAccelerator = 0f;
            }
        }
        else if (this.Direction < 0f)
        {
            this.throttle = false;

            this.frontAccelerator += Time.deltaTime;
            if (this.frontAccelerator > 1f || AiCarInfo.isAir)
            {
                this.frontAccelerator = 1f;
            }

            // While moving left, only the rear motor is driven and joint 0's motor is turned off.
            // Between 0 and 2 units/s rightward neither branch runs, and the cached speeds keep
            // their previous values.
            if (this.myRigidBody2D.velocity.x < 0f)
            {

                this.motorBack.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                this.wheelJoints[0].useMotor = false;

            }
            else if (this.myRigidBody2D.velocity.x >= 2f)
            {
                AiCarInfo.isScreeching = false;
                this.motorBack.motorSpeed = 0f;
                this.motorFront.motorSpeed = 0f;

                this.frontAccelerator = 0f;
            }
        }
        else
        {
            AiCarInfo.isScreeching = false;
            this.throttle = true;

            this.frontAccelerator = 0f;

            // C# % keeps the sign, so -45 stays -45 and is then shifted to 315, which leaves r in
            // [0, 360).
            var r = myRigidBody2D.rotation % 360;

            if (r < 0f)
            {
                r += 360;
            }

            // The order of checks matters. Fast spin is damped first, then tilts beyond 30 degrees
            // get a corrective impulse, then moderate spin is damped. Only when the body is calm
            // is the angle nudged one degree per step toward level for tilts over 5 degrees.
            if (myRigidBody2D.angularVelocity > 250f || myRigidBody2D.angularVelocity < -250f)
            {
                myRigidBody2D.AddTorque(-myRigidBody2D.angularVelocity * 10);
            }
            else if (r > 30 && r <= 180)
            {
                myRigidBody2D.AddTorque(-carSettings.spinMultiplier * 4, ForceMode2D.Impulse);
            }
            else if (r < 330 && r > 180)
            {
                myRigidBody2D.AddTorque(carSettings.spinMultiplier * 4, ForceMode2D.Impulse);
            }
            else if (myRigidBody2D.angularVelocity > 10f || myRigidBody2D.angularVelocity < -10)
            {
                myRigidBody2D.AddTorque(-myRigidBody2D.angularVelocity * Mathf.PI);
            }
            else if (r > 5 && r < 180)
            {
                myRigidBody2D.MoveRotation(r - 1f);
            }
            else if (r < 355 && r > 180)
            {
                myRigidBody2D.MoveRotation(r + 1);
            }

            // Returning here skips the motor write-back below while idle.
            return;
        }

        if (!this.throttle)
        {
            // The front motor is written back only when the car is not moving left. The rear motor
            // is written every time this block runs.
            if (this.myRigidBody2D.velocity.x >= 0f)
            {
                this.wheelJoints[0].motor = this.motorFront;
            }

            this.wheelJoints[1].motor = this.motorBack;
        }
        else
        {
            for (int i = 0; i < this.wheelJoints.Length; i++)
            {
                this.wheelJoints[i].useMotor = false;
            }

            AiCarInfo.isScreeching = false;
        }
    }

    /// <summary>
    /// Target of the delayed Invoke from IsFarting.
    /// </summary>
    void FartDisabler()
    {
        this.IsFarting = false;
    }

}
