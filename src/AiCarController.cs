/*
 * Drives a two-wheel car whose rear and front wheels hang on WheelJoint2D joints. InputControl
 * sets gas and brake flags, and Update turns them into per-wheel motor speeds each frame. On the
 * ground, gas adds acceleration and brake subtracts three times that. In the air, gas and brake
 * twist the parent frame with torque and set speeds directly. With neither input, motors switch
 * off and stored speeds decay along motorDecayCurve. Because JointMotor2D and JointSuspension2D
 * are copied structs, Start must cache them, and every change is assigned back to the joint.
 */
using UnityEngine;



public class AiCarController : MonoBehaviour

{



    public CircleCollider2D WheelR;

    public CircleCollider2D WheelF;

    public JointMotor2D WheelRMotor;

    public JointMotor2D WheelFMotor;

    public JointSuspension2D WheelRSuspension;

    public JointSuspension2D WheelFSuspension;

    private float driveSpeedF = 2000f;        
    public float carAirTurnSpeed = 150f;        
    public float driveSpeedR = 1500f;


    public float maxSpeed = 2500f;

    /// <summary>
    /// Scales both the speed cap and the air speeds; only the three-argument InputControl changes
    /// it.
    /// </summary>
    private float speedMultiplier = 1f;



    private float suspensionF = 10;

    public float suspensionR = 10;



    public float acceleration = 50f;

	public bool debugging =true;



    public float distToGround = 1;



    /// <summary>
    /// gas selects which flag receives onOff, so gas and brake can both be on after two calls.
    /// </summary>
    public void InputControl(bool gas, bool onOff)

    {

        if (gas)

        {

            gasOn = onOff;

        }

        else

        {

            breakOn = onOff;

        }



    }
    public void InputControl(bool gas, bool onOff, float speedMulti)

    {

        speedMultiplier = speedMulti;

        if (gas)

        {

            gasOn = onOff;

        }

        else

        {

            breakOn = onOff;

        }



    }

    /// <summary>
    /// The getter returns the front value only, while the setter writes front and rear alike.
    /// </summary>
    public float DriveSpeed

    {

        get { return this.driveSpeedF; }

        set { driveSpeedF = value; driveSpeedR = value; }

    }



    /// <summary>
    /// The getter returns the front value; the setter writes both suspension frequencies.
    /// </summary>
    public float Suspension

    {

        get { return this.suspensionF; }

        set { suspensionF = value; suspensionR = value; }

    }



    public bool driveF = true;

    public bool driveR = true;



    public float driveBalanceF = 1;

    public float driveBalanceR = 1;



    /// <summary>
    /// Public wheel contact flags; this class reads them to derive inAir but never writes them.
    /// </summary>
    public bool rWheelDown;

    public bool fWheelDown;

    public bool inAir;

    public Transform frame;

    public float speedF;

    public float speedR;

    void Start()

    {

        // The parent is the car body that gets air torque and the grounding ray.
        frame = transform.parent;



        gameInit = (GameInit)GameObject.FindObjectOfType(typeof(GameInit));

        // Assumes head has a HeadCollision component and the parent has DownForce; otherwise Start
        // throws.
        head.GetComponent<HeadCollision>().GetCarController(this);

        float initialSpeed = 0f;

        if (driveR)
        {
            WheelR.GetComponent<WheelJoint2D>().useMotor = true;
            WheelRMotor = WheelR.GetComponent<WheelJoint2D>().motor;
            WheelRMotor.motorSpeed = initialSpeed;
        }
        if (driveF)
        {
            WheelF.GetComponent<WheelJoint2D>().useMotor = true;
            WheelFMotor = WheelF.GetComponent<WheelJoint2D>().motor;
            WheelFMotor.motorSpeed = initialSpeed;
        }
        // Suspension settings are struct copies, so each is edited and then written back to its
        // joint.
        WheelRSuspension = WheelR.GetComponent<WheelJoint2D>().suspension;
        WheelFSuspension = WheelF.GetComponent<WheelJoint2D>().suspension;
        WheelRSuspension.frequency = suspensionR;
        WheelFSuspension.frequency = suspensionF;
        WheelR.GetComponent<WheelJoint2D>().suspension = WheelRSuspension;
        WheelF.GetComponent<WheelJoint2D>().suspension = WheelFSuspension;
        transform.parent.GetComponent<DownForce>().enabled = downForceActive;

    }
    bool IsGrounded()
    {
        Debug.DrawRay(frame.position, -frame.up, Color.red);
        // Casts along the frame's own down axis, so the check follows body rotation. The first hit
        // is skipped and only colliders tagged ground_collider count.
        RaycastHit2D[] hits = Physics2D.RaycastAll(frame.position, -frame.up, distToGround + 0.1f);
        if (hits.Length > 1)
            for (int i = 1; i < hits.Length; i++)
            {
                RaycastHit2D hit = hits[i];
                if (hit.transform.tag.Equals("ground_collider"))
                    return true;
            }
        return false;
    }


    void Update()
    {

 
        // The car counts as airborne only when both wheel flags are false.
        if (!fWheelDown && !rWheelDown)

        {

            inAir = true;

        }

        else

        {

            inAir = false;

        }



        if (!inAir)

        {
            airTimer = 0f;


            // Advances gasTimer while onGas is true, up to 1 second; onGas comes from earlier
            // frames.
            CurveTimer(ref gasTimer, 1f, onGas);
            if (gasOn)
            {

                onGas = true;



                // Pressing gas while rolling backward zeroes the negative speed first. Example:
                // with acceleration 50, a speedR of -300 becomes 0 and then 50 this frame.
                if (speedR < 0 && driveR)

                {

                    speedR = 0;

                }

                if (speedF < 0 && driveF)

                {

                    speedF = 0;

                }
				
					if (driveR)
					{
						speedR +=acceleration;
					}
					if (driveF)
					{
						speedF+=acceleration;
					}
            }
			
            CurveTimer(ref breakTimer, 1f, breakOn);
            // Braking removes 3 × acceleration per frame: 150 at the default 50. This can drive
            // speeds negative, which means reverse.
            if (breakOn)
            {
					if (driveR)
					{
						speedR-= acceleration*3;
					}
					if (driveF)
					{
						speedF-=acceleration*3;
					}
			}


            // Touching down resets the air-torque budget.
            currentAirTorque = 0;
        }

        else

        {

            airTimer += Time.deltaTime;

            if (gasOn)
            {
                // Torque accumulates by carAirTurnSpeed per frame until it reaches maxAirTorque.
                // At the defaults that is 30000 / 150 = 200 frames of rotation.
                if (currentAirTorque < maxAirTorque)
                {
                    currentAirTorque += carAirTurnSpeed;
                    frame.rigidbody2D.AddTorque(carAirTurnSpeed);
                }
                else
                {
                    Debug.Log("Max air turn");
                }



                // Gas in the air jumps both wheel speeds straight to the cap.
                speedR = maxSpeed * speedMultiplier;

                speedF = maxSpeed * speedMultiplier;

                onIdle = false;
            }
            else if (breakOn)
            {
                if (currentAirTorque > -maxAirTorque)
                {

					
					
                    currentAirTorque -= carAirTurnSpeed;
                    frame.rigidbody2D.AddTorque(-carAirTurnSpeed);
                }
                else
                {
                    Debug.Log("-Max air turn");
                }
                // Each frame of air braking lowers speed by 1% of the cap: 25 at maxSpeed 2500 and
                // multiplier 1.
                speedR += -(maxSpeed * 0.01f) * speedMultiplier;

                speedF += -(maxSpeed * 0.01f) * speedMultiplier;

                onIdle = false;
            }

            else
            {
                WheelR.GetComponent<WheelJoint2D>().useMotor = false;
                WheelF.GetComponent<WheelJoint2D>().useMotor = false;

                onIdle = true;
            }
        }





        // Counts up to 3 seconds while onIdle holds, using onIdle as set by the air branch this
        // frame or else as left from the previous frame.
        CurveTimer(ref idleTime, 3f, onIdle);
        if (!gasOn && !breakOn && !inAir)
        {
            WheelR.GetComponent<WheelJoint2D>().useMotor = false;
            WheelF.GetComponent<WheelJoint2D>().useMotor = false;
            onIdle = true;
	        // Multiplies speed by the curve value each idle frame. Example: a value of 0.9 turns
	        // 1000 into 900, then 810. The motors are not updated while idle.
	        speedR*=motorDecayCurve.Evaluate(idleTime);
	        speedF*=motorDecayCurve.Evaluate(idleTime);
        }
        else if (!gasOn && !breakOn && inAir)
        {
            onIdle = true;
        }
        else
        {
            onIdle = false;
        }




        if (driveR&&!onIdle)
        {
			// Clamps to ±maxSpeed × speedMultiplier. Example: with a cap of 2500, a speedR of 2600
			// becomes 2500 and -2600 becomes -2500. driveBalanceR then scales the clamped value.
			if (speedR>=0 && speedR>=maxSpeed*speedMultiplier)speedR=maxSpeed*speedMultiplier;
			else
			if (speedR<=0 && speedR<=-maxSpeed*speedMultiplier)speedR=-maxSpeed*speedMultiplier;

            WheelRMotor.motorSpeed = speedR * driveBalanceR;

            // The motor is a struct copy and only takes effect when assigned back.
            WheelR.GetComponent<WheelJoint2D>().motor = WheelRMotor;
        }

        if (driveF&&!onIdle)
        {
			if (speedF>=0 && speedF>=maxSpeed*speedMultiplier)speedF=maxSpeed*speedMultiplier;
			else
			if (speedF<=0 && speedF<=-maxSpeed*speedMultiplier)speedF=-maxSpeed*speedMultiplier;


            WheelFMotor.motorSpeed = speedF * driveBalanceF;

            WheelF.GetComponent<WheelJoint2D>().motor = WheelFMotor;
        }

        // Re-applies suspension every frame, so inspector edits to suspensionR or suspensionF show
        // up live.
        if (debugging)
        {
            WheelRSuspension.frequency = suspensionR;
            WheelFSuspension.frequency = suspensionF;

            WheelR.GetComponent<WheelJoint2D>().suspension = WheelRSuspension;
            WheelF.GetComponent<WheelJoint2D>().suspension = WheelFSuspension;
        }
    }








    public AnimationCurve motorDecayCurve;
    public AnimationCurve accelerationCurve;
    public AnimationCurve breakCurve;



    /// <summary>
    /// Counts up by deltaTime while isRunning until it reaches curveLength, so it can end one frame
    /// past the limit. It drops to 0 as soon as isRunning is false.
    /// </summary>
    private void CurveTimer(ref float timer, float curveLength, bool isRunning)
    {
        if (isRunning)
        {
            if (timer < curveLength)
                timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }
    }




    public bool onIdle = false;

    public bool onGas = false;



    public float idleTime = 0;

    private bool breakOn = false;

    private bool gasOn = false;

    public float gasTimer = 0;

    public float breakTimer = 0;

    public float airTimer = 0;



    public bool downForceActive = false;



    public GameObject head;



    public GameObject faceObject;



    /// <summary>
    /// Bound for currentAirTorque in both directions.
    /// </summary>
    private float maxAirTorque = 30000f;

    public GameInit gameInit;





    public float currentAirTorque;

    public bool speedNotDown { get; set; }

    /// <summary>
    /// Only sets the stored speeds; the next Update clamps them and writes them to the motors if
    /// the car isn't idle.
    /// </summary>
    public void MaxForward()
    {
        speedR = maxSpeed * speedMultiplier;
        speedF = maxSpeed * speedMultiplier;
    }
}
