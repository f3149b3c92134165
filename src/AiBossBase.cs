/*
 * Steers a rival car relative to the player along x. Each physics step measures distanceToPlayer
 * (boss x minus player x, negative when the boss trails). It then sets speedMultiplier, collision
 * layers and a catch-up push for the current episode. GasOn then picks the controller's Direction
 * from that same fresh distance and the shared AiCarInfo.isAir flag.
 */
using UnityEngine;

public class AiBossBase : MonoBehaviour

{
    private AiCar carController;
    private Car playerController;
    private float distanceToPlayer;
    Rigidbody2D myRigidBody;

    public float MaxSpeed = 110f;
    public float speedMultiplier = 0.8f;

    // Use this for initialization
    void Start()
    {
        carController = GetComponent<AiCar>();
        playerController = Car.instance;
        myRigidBody = rigidbody2D;
    }

    void FixedUpdate()
    {
        // Distance and push are updated even while paused; drive input waits until the game is
        // unpaused or a boss false start is set.
        GetDistanceToPlayer();
        if (!GameManager.IsPaused || GameManager.BossFalseStart)
        {
            GasOn();
        }
    }

    private void GetDistanceToPlayer()
    {

        distanceToPlayer = transform.position.x - playerController.gameObject.transform.position.x;

        // Episode 4's layer switch has a dead band: AiFrame once behind, Default only when more
        // than 10 ahead. At -45 the multiplier is Lerp(1.1, 1.9, 0.5) = 1.5 and the grounded push
        // is 1.8 x 45 = 81. Lerp clamps, so past -90 the multiplier stays 1.9.
        if (GameInfo.CurrentEpisode == 4) 
        {
            if (distanceToPlayer < 0)
            {
                GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("AiFrame");
            }
            else if (distanceToPlayer > 10)
            {
                GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("Default");
            }
            if (distanceToPlayer < -20)
            {
                speedMultiplier = Mathf.Lerp(1.1f, 1.9f, Mathf.Abs(distanceToPlayer / -90));
                if (distanceToPlayer < -25 && !AiCarInfo.isAir)
                {
                    myRigidBody.AddForce((Vector2.right * 1.8f * (Mathf.Abs(distanceToPlayer))));
                }
                else if (AiCarInfo.isAir)
                {
                    myRigidBody.AddForce(transform.right * 0);
                }
            }
            else if (distanceToPlayer > -10 && distanceToPlayer < 20)
            {
                speedMultiplier = 1.5f;
                myRigidBody.AddForce(transform.right * 0);
            }
            else
            {
                speedMultiplier = 1;
            }
        }
        else if (GameInfo.CurrentEpisode == 5)
        {
            // At -35 the multiplier is Lerp(1, 3, 0.5) = 2 and the push is 3 x 35 = 105. From -10
            // to -5 the multiplier keeps its last value.
            if (distanceToPlayer < -10)
            {
                speedMultiplier = Mathf.Lerp(1f, 3f, Mathf.Abs(distanceToPlayer / -70));
                if (distanceToPlayer < -20 && !AiCarInfo.isAir)
                {
                    myRigidBody.AddForce((Vector2.right * 3f * (Mathf.Abs(distanceToPlayer))));
                }
                else if (AiCarInfo.isAir)
                {
                    myRigidBody.AddForce(transform.right * 0);
                }
            }
            else if (distanceToPlayer > -5)
            {
                speedMultiplier = 1f;
                myRigidBody.AddForce(transform.right * 0);
            }
        }
        else
        {
            // At -20 the multiplier is Lerp(1.1, 1.6, 0.4) = 1.3 and the push is 3 x |-20 - 10| =
            // 90. The push applies only while grounded and slower than MaxSpeed along x.
            if (distanceToPlayer < 0)
            {
                speedMultiplier = Mathf.Lerp(1.1f, 1.6f, Mathf.Abs(distanceToPlayer / -50));
                if (myRigidBody.velocity.x < MaxSpeed && !AiCarInfo.isAir)
                {
                    myRigidBody.AddForce((Vector2.right * 3f * (Mathf.Abs(distanceToPlayer - 10))));
                }
             }
             else 
             {
                speedMultiplier = 1;
             }
        }
    }


    private void GasOn()
    {
        // Airborne cars get no input. In episode 5 the boss drives forward on Default when more
        // than 10 behind and reverses on AiFrame from 6 behind onward. In between, direction and
        // layers stay as they were.
        if (!AiCarInfo.isAir)
        {
            if (GameInfo.CurrentEpisode == 5)
            {
                if (distanceToPlayer < -10)
                {
                    GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("Default");
                    transform.parent.FindChild("Harvester").gameObject.layer = LayerMask.NameToLayer("Default");
                    carController.Direction = 1f;
                }
                else if (distanceToPlayer > -6)
                {
                    GetComponentInChildren<AiCarBody>().gameObject.layer = LayerMask.NameToLayer("AiFrame");
                    transform.parent.FindChild("Harvester").gameObject.layer = LayerMask.NameToLayer("AiFrame");
                    carController.Direction = -1f;
                }
            }
            else
            {
                carController.Direction = 1f;
            }

        }
        else
        {
            carController.Direction = 0;
        }
     }
}
