/*
 * Drives the camera in the daily bonus scene, following a target with an exponential smoothing
 * formula that leads ahead in the direction of travel and zooms out with speed. A spawned
 * cameraSpot object marks the point being chased. oldCameraPosition and oldTargetPosition carry
 * each frame's result into the next, and paralaxObject_dailyBonus reads oldCameraPosition.
 */
using UnityEngine;

public class SmoothCameraDailyBonus : MonoBehaviour
{

    private static SmoothCameraDailyBonus _instance;

    /// <summary>
    /// Found lazily with FindObjectOfType and cached.
    /// </summary>
    public static SmoothCameraDailyBonus instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SmoothCameraDailyBonus>();
            }
            return _instance;
        }

    }

    // public vars
    public float DampTimeX = 0.1F;
    public float DampTimeY = 0.25F;
    public Transform Target;
    public Vector3 oldCameraPosition;
    public Vector3 oldTargetPosition;
    public Vector3 oldTargetFixedPosition;
    public GameObject CameraSpot;


    // private vars
    private GameObject cameraSpot;
    /// <summary>
    /// SmoothDamp state for the x and y axes, used in the paused branch.
    /// </summary>
    float velocity, velocity2 = 0.0F;
    Vector3 point, delta, destination;
    Vector3 velocityVector, velocityVector2 = Vector3.zero;

    Transform myTransform;

    // Use this for initialization
    void Start() {
        Camera.main.backgroundColor = new Color(0, 0, 0, 0);
        myTransform = transform;

        if (Target == null) {
            Target = GameObject.FindGameObjectWithTag("Player").transform;
        }



        // cameraSpot is a fresh instance of the CameraSpot prefab and holds the look-ahead point.
        cameraSpot = Instantiate(CameraSpot) as GameObject;
        cameraSpot.transform.position = Target.position;
        myTransform.position = Target.position;

        oldCameraPosition = myTransform.position;
        oldTargetFixedPosition = cameraSpot.transform.position;
        oldTargetPosition = Target.position;
    }


    void LateUpdate() {
        // deltaTime must be nonzero because SuperSmoothLerp divides by speed times time.
        if (!GameManager.IsPaused && Time.deltaTime != 0 && Target != null && Target.rigidbody2D != null) {

            /* Option #2 tilted*/
            delta = Target.position - camera.ViewportToWorldPoint(new Vector3((Target.rigidbody2D.velocity.x * -0.0075f), 0.5f, point.z));
            // delta places the target at viewport x equal to -0.0075 times its x velocity, at
            // mid-height; at 20 units per second that is -0.15, shifting the view ahead of the
            // motion. point.z is only set in the other branch, so it keeps its last value from
            // there, or zero.
            cameraSpot.transform.position = Target.position + delta;
            // A speed of 2 pulls the camera toward the moving spot along the smoothing curve.
            myTransform.position = SuperSmoothLerp(oldCameraPosition, oldTargetPosition, cameraSpot.transform.position, Time.deltaTime, 2f);
            oldCameraPosition = myTransform.position;
            oldTargetPosition = cameraSpot.transform.position;


        }

        else if (Target != null) {
            /* Option #3 smooth*/
            point = camera.WorldToViewportPoint(Target.position);
            // When paused or when the target has no Rigidbody2D, the target is kept at the
            // horizontal centre and a quarter up from the bottom, with each axis damped
            // separately; z is forced to 0.
            delta = Target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.25f, point.z));
            destination = myTransform.position + delta;
            myTransform.position = new Vector3(
                   Mathf.SmoothDamp(myTransform.position.x, destination.x, ref velocity, DampTimeX),
                   Mathf.SmoothDamp(myTransform.position.y, destination.y, ref velocity2, DampTimeY), 0);

            oldCameraPosition = myTransform.position;
            // cameraSpot does not move in this branch, so oldTargetPosition keeps its last tracked
            // point.
            oldTargetPosition = cameraSpot.transform.position;

        }

        // ZOOM OUT ON PLAYER 
        if (Target != null && Target.rigidbody2D != null) {
            // The target size is 12 plus 0.4 per unit of speed: 15 gives 18, and 30 gives 24,
            // capped at 22; deltaTime sets the fraction of the gap closed each frame.
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 12 + Target.rigidbody2D.velocity.magnitude * 0.4f, Time.deltaTime);

            if (camera.orthographicSize > 22)
                camera.orthographicSize = 22;

        }
        else {
            // Without a physics target, the view eases toward size 20.
            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 20, Time.deltaTime);
        }

    }

    /// <summary>
    /// Closed-form solution of dx/dt = speed times (y minus x), where y moves linearly from
    /// pastTargetPosition to targetPosition over the time step. With a still target it reduces to
    /// exponential decay: going from 0 toward 10 with speed 2 and time 0.02 gives about 0.39.
    /// </summary>
    private Vector3 SuperSmoothLerp(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float time, float speed) {

        Vector3 f = pastPosition - pastTargetPosition + (targetPosition - pastTargetPosition) / (speed * time);
        return targetPosition - (targetPosition - pastTargetPosition) / (speed * time) + f * Mathf.Exp(-speed * time);

    }

    /// <summary>
    /// Same formula as SuperSmoothLerp, with x0 the current position, y0 and yt the past and new
    /// targets, t the elapsed time and k the rate.
    /// </summary>
    private Vector3 SuperSmoothLerp2(Vector3 x0, Vector3 y0, Vector3 yt, float t, float k) {
        Vector3 f = x0 - y0 + (yt - y0) / (k * t);
        return yt - (yt - y0) / (k * t) + f * Mathf.Exp(-k * t);
    }

    /// <summary>
    /// Only Target changes; cameraSpot and the stored positions carry over, so the camera eases to
    /// the new target from where it is.
    /// </summary>
    public void setNewTarget(Transform newTarget) {
        Target = newTarget;
    }


}
