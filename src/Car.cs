/*
 * Drives the player's vehicle each physics step from Direction: its sign picks the drive
 * direction, and the value 2 while fully airborne asks for self-righting. Start fills carSettings
 * from the current vehicle, applies suspension, tire, body material, downforce and center of mass,
 * and caches the particle and balloon objects used later. FixedUpdate publishes telemetry to
 * CarInfo, handles self-righting, applies push, air spin or boost forces, ramps frontAccelerator,
 * sets motor speeds by drive type, and finally writes the cached motors back to the joints.
 * Explode, DoJump, UseBallon and the boost property use objects cached in Start.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    /// <summary>
    /// Filled in Start by the current vehicle's settings object. maxSpin normalises spinMultiplier
    /// for air spin damping, balance scales self-righting, carType selects which motors are driven,
    /// and centerOfMass is restored whenever the car is grounded.
    /// </summary>
    public struct CarSettings
    {
        public float maxTorque;
        public float maxSpeed;
        public float maxSpin;
        public float maxTire;
        public float maxDamp;
        public float torque;
        public float speedMultiplier;
        public float spinMultiplier;
        public float suspensionFrequency;
        public float suspensionDamp;
        public float tire;
        public float stabilizer;
        public float bodyGrip;
        public float bodyBounciness;
        public float gravity;
        public Vector2 centerOfMass;
        public Enums.CarType carType;
        public float balance;
        public float downForce;
        public float maxDownForce;
    }

    private static Car _instance;

    public Transform centerOfMass;
    public float Direction;
    public int DamageStage;
    /// <summary>
    /// Boost duration in seconds. Each activation restarts the countdown.
    /// </summary>
    public static float FartingTime = 5f;
    private bool _isFarting;
    private float frontAccelerator;
    private float speedMultiplier;
    private float spinMultiplier;
    private float suspensionMultiplier;
    private float tireMultiplier;
    private bool throttle;
    private bool isBraking;
    private Rigidbody2D myRigidBody2D;
    private Rigidbody2D tireRigidBody2D;
    private WheelJoint2D[] wheelJoints;
    private JointSuspension2D frontSuspension;
    private JointSuspension2D rearSuspension;
    private JointMotor2D motorBack;
    private JointMotor2D motorFront;
    /// <summary>
    /// Filled only when a third joint exists, and written back only for SixWheelDrive.
    /// </summary>
    private JointMotor2D motorMiddle;
    private PhysicsMaterial2D gripTire;
    private PhysicsMaterial2D tire;
    private PhysicsMaterial2D sharedBodyMaterial;
    private ParticleSystem gravelParticle;
    private ParticleSystem brakeGravelParticle;
    private ParticleSystem boomParticle;
    private ParticleSystem fartParticle;
    /// <summary>
    /// Last Direction that reached the motors. An exact 1 or -1 opposite to the new input resets
    /// the ramp, while a rescaled value such as 0.55 does not.
    /// </summary>
    private float lastDirection;
    private Car.CarSettings carSettings;
    private GameObject BallonGameObject;
    private GameObject SpringParticle;

    public static Car instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Car>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Setting true plays the particles and restarts the FartingTime countdown, so repeated
    /// activations extend the boost rather than stack. Setting false only clears the flag.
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
                fartParticle.Play();

                base.CancelInvoke("FartDisabler");
                base.Invoke("FartDisabler", FartingTime);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Element 0 is treated as front and element 1 as rear, so at least two joints are
        // required.
        this.wheelJoints = this.gameObject.GetComponents<WheelJoint2D>();
        this.motorFront = this.wheelJoints[0].motor;
        this.motorBack = this.wheelJoints[1].motor;

        if (this.wheelJoints.Length > 2)
        {
            this.motorMiddle = this.wheelJoints[2].motor;
        }

        this.myRigidBody2D = this.rigidbody2D;
        // The RPM telemetry comes from the sibling named Rear Tire under the same parent.
        this.tireRigidBody2D = this.transform.parent.FindChild("Rear Tire").rigidbody2D;
        this.gravelParticle = this.transform.FindChild("Particles/Gravel").GetComponent<ParticleSystem>();
        this.brakeGravelParticle = this.transform.FindChild("Particles/Brake Gravel").GetComponent<ParticleSystem>();
        this.boomParticle = this.transform.FindChild("Particles/Boom").GetComponent<ParticleSystem>();
        // Kept hidden until Explode activates it.
        this.boomParticle.gameObject.SetActive(false);

        SpringParticle = transform.FindChild("Particles/spring_effect").gameObject;
        this.fartParticle = this.transform.FindChild("Particles/Boost").GetComponent<ParticleSystem>();

        // This is a shared material, so the friction set below, including the 1.5 PowerGrip factor
        // (for example 0.8 becomes 1.2), affects every collider that uses it.
        this.tire = GameObject.FindGameObjectWithTag("front_tire").collider2D.sharedMaterial;
        carSettings = new Car.CarSettings();

        var carSettingsGetter = GameInfo.CurrentVehicle.CarSettings;
        carSettingsGetter.GetSettings(ref this.carSettings, GameInfo.CurrentVehicle);

        CarInfo.MaxRPM = this.carSettings.maxTorque;
        CarInfo.MaxSpeed = this.carSettings.maxSpeed;
        this.frontSuspension = this.wheelJoints[0].suspension;
        this.rearSuspension = this.wheelJoints[1].suspension;
        this.frontSuspension.frequency = this.carSettings.suspensionFrequency;
        this.rearSuspension.frequency = this.carSettings.suspensionFrequency;
        this.frontSuspension.dampingRatio = this.carSettings.suspensionDamp;
        this.rearSuspension.dampingRatio = this.carSettings.suspensionDamp;
        this.wheelJoints[0].suspension = this.frontSuspension;
        this.wheelJoints[1].suspension = this.rearSuspension;
        this.tire.friction = this.carSettings.tire;

        if (GameInfo.PowerGripEnabled)
        {
            tire.friction *= 1.5f;
        }


        // Requires a DownForce component on this object.
        base.GetComponent<DownForce>().downForce = this.carSettings.downForce;

        // The marker is moved to the configured point and then copied to the rigidbody.
        // FixedUpdate later switches it between this point and zero depending on air state.
        this.centerOfMass.transform.localPosition = this.carSettings.centerOfMass;
        

        
        // The body material is shared too, so grip and bounciness apply to every collider using
        // it.
        this.transform.FindChild("Body Colliders").collider2D.sharedMaterial.friction = this.carSettings.bodyGrip;
        this.transform.FindChild("Body Colliders").collider2D.sharedMaterial.bounciness = this.carSettings.bodyBounciness;

        this.rigidbody2D.centerOfMass = this.centerOfMass.transform.localPosition;

        BallonGameObject = transform.FindChild("Ballon").gameObject;
    }

    void FixedUpdate()
    {


        // Re-copied every step because the marker moves in the air and on the ground.
        this.rigidbody2D.centerOfMass = this.centerOfMass.transform.localPosition;

        CarInfo.RPM = this.tireRigidBody2D.angularVelocity;
        CarInfo.Speed = this.myRigidBody2D.velocity.magnitude;

        // Telemetry above keeps updating, but no force or motor change happens while paused, dead
        // or not running.
        if (GameManager.IsPaused || GameManager.IsDead)
        { 
            return;
        }

        if (!GameManager.IsRunning)
        {
            return;
        }

        // A righting request made while fully airborne rotates the body toward level instead of
        // driving it, and returns so no other force or motor update happens on this step.
        if (Direction == 2 && CarInfo.isAir)
        {
            // Normalised into [0, 360), for example -45 becomes 315.
            var r = myRigidBody2D.rotation % 360;

            if (r < 0f)
            {
                r += 360;
            }

            // Spin above 250 is damped with torque scaled by balance cubed (balance 0.5 gives
            // 0.125), and the step ends there.
            if (myRigidBody2D.angularVelocity > 250f || myRigidBody2D.angularVelocity < -250f)
            {
                myRigidBody2D.AddTorque(-myRigidBody2D.angularVelocity * 10 * Mathf.Pow(carSettings.balance, 3));
                return;
            }

            // Tilts beyond 30 degrees get a corrective impulse. Within 30 degrees, spin above 10
            // is damped; otherwise the angle is set balance degrees closer to level per step,
            // stopping within 5 degrees.
            if (r > 30 && r <= 180)
            {
                myRigidBody2D.AddTorque(-carSettings.spinMultiplier * 4 * carSettings.balance, ForceMode2D.Impulse);
            }
            else if (r < 330 && r > 180)
            {
                myRigidBody2D.AddTorque(carSettings.spinMultiplier * 4 * carSettings.balance, ForceMode2D.Impulse);
            }
            else if (myRigidBody2D.angularVelocity > 10f || myRigidBody2D.angularVelocity < -10)
            {
                myRigidBody2D.AddTorque(-myRigidBody2D.angularVelocity * Mathf.PI * Mathf.Pow(carSettings.balance, 3));
            }
            else if (r > 5f && r < 180)
            {
                myRigidBody2D.MoveRotation(r - carSettings.balance);

            }
            else if (r < 355f && r > 180)
            {
                myRigidBody2D.MoveRotation(r + carSettings.balance);
            }

            return;
        }

        if (this.Direction != 0f)
        {


            // With any wheel in the air, Direction becomes a spin input, possibly rescaled below.
            if (CarInfo.isRearAir || CarInfo.isFrontAir)
            {
                // Holding the same direction as a spin faster than 250 while fully airborne
                // cancels the input, which caps spin speed.
                if (CarInfo.isAir && myRigidBody2D.angularVelocity > 250f && Direction == 1)
                {
                    Direction = 0;
                }
                else if (CarInfo.isAir && myRigidBody2D.angularVelocity < -250f && Direction == -1)
                {
                    Direction = 0;

                }
                else if ((CarInfo.isAir && myRigidBody2D.angularVelocity > 10f && Direction == -1) || myRigidBody2D.angularVelocity < -10 && Direction == 1)
                {
                    myRigidBody2D.AddTorque(-myRigidBody2D.angularVelocity * 10 * Mathf.Pow(Mathf.Lerp(0f, 1f, carSettings.spinMultiplier / carSettings.maxSpin), 3));
                }
                else
                {
                    // Direction is a field, so these rescalings carry into the motor section below
                    // and stay until it is set again. With one wheel down, moving faster than 3
                    // horizontally weakens the input to 55 percent. The 1.7 branch needs both
                    // wheel air flags set and isAir clear. Otherwise lift of half the speed is
                    // added and the input is raised by 60 percent.
                    if (!CarInfo.isAir && Mathf.Abs(myRigidBody2D.velocity.x) > 3f)
                    {
                        Direction *= 0.55f;
                    }
                    else if (!CarInfo.isAir && CarInfo.isRearAir &&CarInfo.isFrontAir && Mathf.Abs(myRigidBody2D.velocity.magnitude) < 3f)
                    {
                        Direction *= 1.7f;
                    }
                    else if (!CarInfo.isAir && !CarInfo.isRearAir || !CarInfo.isAir && !CarInfo.isFrontAir)
                    {
                        myRigidBody2D.AddForce(Vector2.up * myRigidBody2D.velocity.magnitude / 2, ForceMode2D.Force);
                        Direction *= 1.6f;
                    }
                }

                // While airborne the center of mass moves to the body origin, so the spin impulse
                // turns the body about that point.
                this.myRigidBody2D.AddTorque(this.carSettings.spinMultiplier * Mathf.PI * this.Direction, ForceMode2D.Impulse);
                this.centerOfMass.localPosition = Vector2.zero;

                this.myRigidBody2D.centerOfMass = this.centerOfMass.localPosition;
            }
            else
            {
                this.centerOfMass.localPosition = this.carSettings.centerOfMass;
                this.myRigidBody2D.centerOfMass = this.centerOfMass.localPosition;
                // The push falls from speedMultiplier plus tire times 100 at rest to 0 once speed
                // reaches speedMultiplier. For example, speedMultiplier 40 with tire 0.5 gives 90
                // at rest, 45 at speed 20, and 0 at 40 or more.
                float pushForce = Mathf.Lerp(this.carSettings.speedMultiplier + this.carSettings.tire / 0.01f, 0f, Mathf.Abs(this.myRigidBody2D.velocity.magnitude / this.carSettings.speedMultiplier));

                // The push direction is the car's right axis rotated 5 degrees clockwise.
                Vector3 vec = Quaternion.AngleAxis(transform.eulerAngles.z - 5, Vector3.forward) * Vector2.right;

                this.myRigidBody2D.AddForce(vec * Direction * pushForce);
                rigidbody2D.AddTorque(carSettings.stabilizer * Mathf.PI * myRigidBody2D.velocity.x * 0.0125f, ForceMode2D.Impulse);
            }

        }

        if (IsFarting)
        {
            // The boost force shrinks as speed rises: it is zero at 145 and points backward above
            // that.
            this.myRigidBody2D.AddForce(transform.right * (145f - myRigidBody2D.velocity.magnitude));
        }

        if (this.Direction > 0f)
        {
            this.throttle = false;
            this.isBraking = false;
            // Pressing forward while moving left faster than 20 stops all motors. isBraking is set
            // when the rear wheel is grounded, which keeps joint 0's motor enabled for rear-wheel
            // drive in the write-back below.
            if (this.myRigidBody2D.velocity.x <= -20f)
            {
                this.motorBack.motorSpeed = 0f;
                this.motorFront.motorSpeed = 0f;
                this.motorMiddle.motorSpeed = 0f;

                if (!CarInfo.isRearAir)
                {
                    this.isBraking = true;

                }
                else
                {
                    this.isBraking = false;
                }

            }
            else
            {

                // Reversing from a -1 input restarts the ramp from zero.
                if (lastDirection == -1)
                {
                    frontAccelerator = 0;
                }

                this.frontAccelerator += Time.deltaTime;
                if (this.frontAccelerator > 1f || CarInfo.isAir)
                {
                    this.frontAccelerator = 1f;
                }

                // Applied after the clamp, so during a boost the ramp settles at 1.4 and climbs
                // faster on the way; for example 0.5 becomes 0.7.
                if (IsFarting)
                {
                    frontAccelerator *= 1.4f;
                }

                // Rear-wheel drive turns off joint 0's motor, four-wheel drive drives joints 0 and
                // 1, and six-wheel drive also drives the middle joint. Any other carType leaves
                // the motor speeds unchanged.
                switch (this.carSettings.carType)
                {
                    case Enums.CarType.RearWheelDrive:
                        this.motorBack.motorSpeed = this.carSettings.torque * this.frontAccelerator;
                        this.wheelJoints[0].useMotor = false;
                        break;
                    case Enums.CarType.FourWheelDrive:
                        this.motorBack.motorSpeed = this.carSettings.torque * this.frontAccelerator;
                        this.motorFront.motorSpeed = this.carSettings.torque * this.frontAccelerator;
                        break;
                    case Enums.CarType.SixWheelDrive:
                        this.motorBack.motorSpeed = this.carSettings.torque * this.frontAccelerator;
                        this.motorFront.motorSpeed = this.carSettings.torque * this.frontAccelerator;
                        this.motorMiddle.motorSpeed = this.carSettings.torque * this.frontAccelerator;
                        break;
                }

                if (CarInfo.isRearAir || myRigidBody2D.velocity.x >= 30f)
                {
                    CarInfo.isScreeching = false;
                }
                else
                {
                    gravelParticle.Play();
                    CarInfo.isScreeching = true;
                }

                lastDirection = Direction;
            }
        }
        else if (this.Direction < 0f)
        {
            this.throttle = false;
            this.isBraking = false;

            // This mirrors the forward case: pressing back while moving right faster than 20 stops
            // the motors, and it only counts as braking with the front wheel grounded.
            if (this.myRigidBody2D.velocity.x >= 20f)
            {
                CarInfo.isScreeching = false;
                this.motorBack.motorSpeed = 0f;
                this.motorFront.motorSpeed = 0f;
                this.motorMiddle.motorSpeed = 0f;

                if (!CarInfo.isFrontAir)
                {
                    this.brakeGravelParticle.Play();
                    this.isBraking = true;
                }
                else
                {
                    this.isBraking = false;
                }

            }
            else
            {

                if (lastDirection == 1)
                {
                    frontAccelerator = 0;
                }

                this.frontAccelerator += Time.deltaTime;
                if (this.frontAccelerator > 1f || CarInfo.isAir)
                {
                    this.frontAccelerator = 1f;
                }

                switch (this.carSettings.carType)
                {
                    case Enums.CarType.RearWheelDrive:
                        this.motorBack.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                        this.wheelJoints[0].useMotor = false;
                        break;
                    case Enums.CarType.FourWheelDrive:
                        this.motorBack.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                        this.motorFront.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                        break;
                    case Enums.CarType.SixWheelDrive:
                        this.motorBack.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                        this.motorFront.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                        this.motorMiddle.motorSpeed = this.carSettings.torque * -this.frontAccelerator;
                        break;
                }

                if (CarInfo.isFrontAir || myRigidBody2D.velocity.x <= -20f)
                {
                    CarInfo.isScreeching = false;
                }
                else
                {
                    CarInfo.isScreeching = true;
                }

                lastDirection = Direction;
            }
        }
        else
        {
            CarInfo.isScreeching = false;
            this.throttle = true;
            this.isBraking = false;
			
			// Coasting faster than 6 keeps the ramp, so pressing again resumes at the same power.
			// Below that speed the ramp restarts from zero.
			bool isRolling = Mathf.Abs (myRigidBody2D.velocity.x) > 6;

            if (!isRolling)
            {
                frontAccelerator = 0f;
            }
        }

        CarInfo.isBraking = this.isBraking;

        // The motor copies take effect only here. For rear-wheel drive, joint 0's motor is enabled
        // only while braking, and motorFront is not written to it in that case.
        if (!this.throttle)
        {
            switch (this.carSettings.carType)
            {
                case Enums.CarType.RearWheelDrive:
                    if (!this.isBraking)
                    {
                        this.wheelJoints[0].useMotor = false;
                    }
                    else
                    {
                        this.wheelJoints[0].useMotor = true;
                    }
                    this.wheelJoints[1].motor = this.motorBack;
                    break;
                case Enums.CarType.FourWheelDrive:
                    this.wheelJoints[0].motor = this.motorFront;
                    this.wheelJoints[1].motor = this.motorBack;
                    break;
                case Enums.CarType.SixWheelDrive:
                    this.wheelJoints[0].motor = this.motorFront;
                    this.wheelJoints[1].motor = this.motorBack;
                    this.wheelJoints[2].motor = this.motorMiddle;
                    break;
            }
        }
        else
        {
            // While idle, every joint motor is off, so the wheels roll freely.
            for (int i = 0; i < this.wheelJoints.Length; i++)
            {
                this.wheelJoints[i].useMotor = false;
            }

            CarInfo.isScreeching = false;
        }
    }

    /// <summary>
    /// slowPlayer sets linear drag to 5, and nothing in this class resets it.
    /// </summary>
    public void DisableMotors(bool slowPlayer = false)
    {
        foreach (var j in wheelJoints)
        {
            j.useMotor = false;
        }

        if (slowPlayer)
        {
            myRigidBody2D.drag = 5f;
        }
    }

    /// <summary>
    /// The sequence is: disable colliders, turn off MeshPenetration on objects whose root's Body
    /// child is tagged Player, and move the boom effect to the car. It is then reparented under Car
    /// Container so it stops following the car, and the camera is retargeted to it. Finally the
    /// body is launched up and spun, and it is made kinematic one second later.
    /// </summary>
    public void Explode()
    {
        this.DisableColliders();
        MeshPenetration[] meshPenetrations = FindObjectsOfType<MeshPenetration>();

        for (int i = 0; i < meshPenetrations.Length; i++)
        {
            MeshPenetration meshPenetration = meshPenetrations[i];

            if (meshPenetration.transform.root.FindChild("Body").CompareTag("Player"))
            {
                meshPenetration.enabled = false;
            }
        }

        this.boomParticle.transform.position = FindObjectOfType<Car>().transform.position;

        this.boomParticle.transform.parent = GameObject.FindGameObjectWithTag("Car Container").transform;
        this.boomParticle.gameObject.SetActive(true);
      
        GameSoundManager.instance.PlayExplode(true);
       
        SmoothCamera2D.instance.SetTarget(boomParticle.transform);
        
        GameObject.Find("Silhouette").GetComponent<Silhouette>().enabled = true;

        this.myRigidBody2D.AddForce(Vector2.up * 1500, ForceMode2D.Impulse);
        this.myRigidBody2D.AddTorque(1000, ForceMode2D.Impulse);
        base.Invoke("DestroyPlayer", 1f);
    }

    public void DoJump()
    {
        // The (1,1) direction is not normalised, so BounceForce 100 gives 130 on each axis. A copy
        // of the spring effect is spawned, played and destroyed after one second.
        myRigidBody2D.AddForce(new Vector2(1, 1) * GameInfo.CurrentVehicle.BounceForce * 1.3f, ForceMode2D.Impulse);
        var particle = UnityEngine.Object.Instantiate(SpringParticle.gameObject) as GameObject;
        particle.transform.position = SpringParticle.transform.position;

        var p = particle.GetComponent<ParticleSystem>();
        p.Play();

        UnityEngine.Object.DestroyObject(particle, 1);
    }

    /// <summary>
    /// After death, once no camera renders the body, it is made kinematic one second later.
    /// </summary>
    void OnBecameInvisible()
    {
        if (GameManager.IsDead)
        {
            base.Invoke("SetKinematic", 1f);
        }
    }

    /// <summary>
    /// Ends the boost by notifying the character controller, clearing the flag and stopping the
    /// particles.
    /// </summary>
    void FartDisabler()
    {
        IngameCharacterController.instance.StopFarting();
        this.IsFarting = false;
        fartParticle.Stop();
    }

    void DestroyPlayer()
    {
        rigidbody2D.isKinematic = true;
    }

    void SetKinematic()
    {
        rigidbody2D.isKinematic = true;
    }

    /// <summary>
    /// Covers colliders on this object and its children, on its ancestors, and on every child of
    /// its parent, which includes the sibling tires.
    /// </summary>
    void DisableColliders()
    {
        Collider2D[] childColliders = base.GetComponentsInChildren<Collider2D>();

        for (int i = 0; i < childColliders.Length; i++)
        {
            Collider2D childCollider = childColliders[i];

            childCollider.enabled = false;
        }

        Collider2D[] parentColliders = base.GetComponentsInParent<Collider2D>();

        for (int j = 0; j < parentColliders.Length; j++)
        {
            Collider2D parentCollider = parentColliders[j];

            parentCollider.enabled = false;
        }

        Collider2D[] vehicleColliders = base.transform.parent.GetComponentsInChildren<Collider2D>();

        for (int k = 0; k < vehicleColliders.Length; k++)
        {
            Collider2D vehicleCollider = vehicleColliders[k];

            vehicleCollider.enabled = false;
        }
    }

    /// <summary>
    /// Works only when the car is not rising, CarInfo allows it, and it has been in the air at
    /// least 0.7 seconds. Gravity drops to a fifth (2 becomes 0.4) for two seconds, and the
    /// original is kept in CarInfo.gravityScale. CanUseBallon is not set again anywhere in this
    /// class.
    /// </summary>
    internal void UseBallon()
    {
        if (myRigidBody2D.velocity.y > 0 || !CarInfo.CanUseBallon || CarInfo.airTime < 0.7f)
        {
            return;
        }

        CarInfo.gravityScale = myRigidBody2D.gravityScale;
        myRigidBody2D.gravityScale = CarInfo.gravityScale / 5;
        BallonGameObject.SetActive(true);

        CarInfo.CanUseBallon = false;

        Invoke("WithoutBallon", 2);

    }

    /// <summary>
    /// Cancelling the pending Invoke stops a second restore when this is called early. The
    /// rigidbody lookup covers the case where Start has not yet cached it.
    /// </summary>
    internal void WithoutBallon()
    {
        CancelInvoke("WithoutBallon");
        if (myRigidBody2D == null)
        {
            myRigidBody2D = rigidbody2D;
        }

        myRigidBody2D.gravityScale = CarInfo.gravityScale;
        BallonGameObject.SetActive(false);
    }
}
