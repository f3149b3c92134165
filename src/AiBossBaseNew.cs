/*
 * Keeps a boss car near the player and steers it. Each Update measures the x gap to the player's
 * Car. When the boss trails by more than 300 units it becomes kinematic, is levelled and slides 2
 * units right per frame. When the gap closes it hands its position to DoRayForLand, applies
 * whatever comes back, and restores physics. GasOn then raycasts right and down for objects whose
 * names contain "Terrain" and sets AiCar.Direction from those checks, the body's tilt and the
 * static AiCarInfo.isAir flag.
 */
using UnityEngine;

public partial class AiBossBaseNew : MonoBehaviour
{

    public AiCar carController;

    public Car playerController;

    public AiCarInfo aiCarInfo;

    // Use this for initialization
    void Start()
    {
        // A Car must exist in the scene, because Update reads playerController's position every
        // frame.
        carController = GetComponent<AiCar>();
        aiCarInfo = GetComponent<AiCarInfo>();
        playerController = GameObject.FindObjectOfType<Car>();
    }
    /// <summary>
    /// Positive when the boss is ahead of the player. Example: boss x 100 and player x 450 give
    /// -350, which is below -300, so the warp branch runs.
    /// </summary>
    public float distanceToPlayer = 0;
    /// <summary>
    /// Remembers that the warp branch ran, so the landing placement happens once, on the first
    /// frame after the gap closes.
    /// </summary>
    private bool warping = false;
    // Update is called once per frame
    void Update()
    {
        GetDistanceToPlayer();

        // Kinematic mode stops physics from fighting the manual move. Zeroing the rotation makes
        // the local Translate run along world x. The 2 units are per frame, not per second.
        if (distanceToPlayer < -300)
        {
            speedMultiplier = 1;
            rigidbody2D.isKinematic = true;
            transform.eulerAngles = Vector3.zero;
            transform.Translate(new Vector3(2, 0, 0));
            warping = true;
        }

        else
        {
            if (warping)
            {
                Vector3 pos = transform.position;
                // The second call runs only when the first returns false; either call can rewrite
                // pos through ref.
                if(!DoRayForLand(Vector3.up, 800, ref pos))
                {
                    DoRayForLand(Vector3.up, 800, ref pos);
                }
                transform.position = pos;
                warping = false;
            }

            // The multiplier is 0.8 in normal driving and 1 while warping.
            speedMultiplier = 0.8f;
            rigidbody2D.isKinematic = false;
        }

        GasOn();
    }
    public bool rayFrontCheck = false;
    public bool rayDownCheck = false;
    void GetDistanceToPlayer()
    {
        distanceToPlayer = gameObject.transform.position.x - playerController.gameObject.transform.position.x;
    }

    void GasOn()
    {
        // The previous result goes in by ref only to pick the debug ray colour; the returned value
        // replaces it.
        rayFrontCheck = DoRayCastCheck(Vector3.right, ref rayFrontCheck, 3);
        rayDownCheck = DoRayCastCheck(Vector3.down, ref rayDownCheck, 4);

        // On the ground the car reverses when its z angle is between 50 and 200 degrees and no
        // terrain lies within 4 units below; otherwise it drives forward. In the air, every branch
        // below sets Direction to 1.
        if (!AiCarInfo.isAir)
        {
            if (transform.rotation.eulerAngles.z > 50 && transform.rotation.eulerAngles.z < 200 && !rayDownCheck)
                carController.Direction = -1;

            else
                carController.Direction = 1;
        }
        else
        {
            if (!rayDownCheck)
            {
                if (transform.rotation.eulerAngles.z > 20 && transform.rotation.eulerAngles.z < 120)
                    carController.Direction = 1;
                else
                    carController.Direction = 1;

                if (transform.rotation.eulerAngles.z > 240 && transform.rotation.eulerAngles.z < 340)
                    carController.Direction = 1;
                else
                    carController.Direction = 1;
            }

            else
                carController.Direction = 1;
        }


    }

    void RayCastDown()
    {

    }

    /// <summary>
    /// Skips hits[0], so a ray that touches only one collider returns false. Any later hit whose
    /// name contains "Terrain" returns true. The drawn ray is one unit long whatever the cast
    /// distance.
    /// </summary>
    bool DoRayCastCheck(Vector3 direction, ref bool thingToCheck, float distance)
    {
        if (!thingToCheck)
            Debug.DrawRay(transform.position, direction, Color.red);
        else
            Debug.DrawRay(transform.position, direction, Color.green);
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, direction, distance);
        if (hits.Length > 1)
            for (int i = 1; i < hits.Length; i++)
            {
                RaycastHit2D hit = hits[i];

                if (hit.transform.name.Contains("Terrain"))
                    return true;
            }

        return false;
    }


    /// <summary>
    /// The same terrain check as DoRayCastCheck, aimed right over 4 units, with the debug colour
    /// taken from rayDownCheck.
    /// </summary>
    bool IsSomethingFront()
    {
        if (!rayDownCheck)
            Debug.DrawRay(transform.position, Vector3.right, Color.red);
        else
            Debug.DrawRay(transform.position, Vector3.right, Color.green);
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector3.right, 4);
        if (hits.Length > 1)
            for (int i = 1; i < hits.Length; i++)
            {
                RaycastHit2D hit = hits[i];

                if (hit.transform.name.Contains("Terrain"))
                    return true;
            }

        return false;
    }

    /// <summary>
    /// The same check aimed down over 4 units.
    /// </summary>
    bool IsGrounded()
    {
        if (!rayDownCheck)
            Debug.DrawRay(transform.position, Vector3.down, Color.red);
        else
            Debug.DrawRay(transform.position, Vector3.down, Color.green);
        RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, Vector3.down, 4); if (hits.Length > 1)
        {
            for (int i = 1; i < hits.Length; i++)
            {
                RaycastHit2D hit = hits[i];
                if (hit.transform.name.Contains("Terrain"))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets the AI car to reverse.
    /// </summary>
    void BreakOn()
    {
        carController.Direction = -1;
    }
	public float speedMultiplier=0.8f;
}
