/*
 * Moves a 2D camera after a target each LateUpdate and zooms out with the target's speed. A target
 * with a Rigidbody2D is followed through a separate spot object placed ahead of it, using a
 * closed-form exponential lerp. A target without one is followed with SmoothDamp per axis.
 * SetTarget must run before following starts, since it creates the spot and seeds the position
 * history the lerp reads.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{	
	private static SmoothCamera2D _instance;
   
   
    public float DampTimeX = 0.1f;
    public float DampTimeY = 0.25f;
    float velocityX = 0.0f;
	float velocityY = 0.0f;
    Vector3 point;
    Vector3 delta;
    Vector3 destination;
    
	Vector3 velocityVector = Vector3.zero;
	Vector3 velocityVector2 = Vector3.zero;
    Transform myTransform;
	
	
	
    Transform target;

	public Vector3 oldCameraPosition;
	public Vector3 oldTargetPosition;
	public Vector3 oldTargetFixedPosition;

	public GameObject CameraSpot;
	GameObject cameraSpot;
	
	public static SmoothCamera2D instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<SmoothCamera2D>();
			}
			return _instance;
		}
	   }

	
	
    void Start()
    {
        myTransform = transform;
		
    }
	
	void LateUpdate () {
		if(Time.deltaTime != 0 && target != null && target.rigidbody2D != null){

			// The viewport x shifts against the horizontal velocity, so a faster target sits
			// further left on screen and the camera looks further ahead.
			delta =	target.position - camera.ViewportToWorldPoint(new Vector3(target.rigidbody2D.velocity.x * -0.0075f, 0.5f, point.z));
			cameraSpot.transform.position = target.position + delta;
			// Treats the spot as moving linearly from last frame's spot position and returns where
			// an exponential follower with rate 1.6 would end up. The result therefore depends on
			// delta time rather than on frame count.
			myTransform.position = SuperSmoothLerp(oldCameraPosition, oldTargetPosition, cameraSpot.transform.position, Time.deltaTime, 1.6f);
			oldCameraPosition = myTransform.position;
			oldTargetPosition = cameraSpot.transform.position;
		
		}
		else if(target != null){
			point = camera.WorldToViewportPoint(target.position);
			// Keeps the target at the horizontal centre and a quarter of the way up the view.
			delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.25f, point.z));


			
			destination = myTransform.position + delta;
			
			myTransform.position = new Vector3(Mathf.SmoothDamp(myTransform.position.x, destination.x, ref velocityX, DampTimeX), Mathf.SmoothDamp(myTransform.position.y, destination.y, ref velocityY, DampTimeY), 0);
		}

		if(target != null && target.rigidbody2D != null){
			// Size eases toward 12 plus a fifth of the speed, e.g. 40 units per second aims at 20,
			// and is capped at 25.
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 12 + target.rigidbody2D.velocity.magnitude * 0.2f, Time.deltaTime);
			if(camera.orthographicSize > 25){
				camera.orthographicSize = 25;
			}
		}
		
		else{
			// Without a physics target the view eases out toward size 24.
			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 24, Time.deltaTime);
		}

	}
	
	Vector3 SuperSmoothLerp(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float time, float speed){
		Vector3	 f0 = pastPosition - pastTargetPosition + (targetPosition - pastTargetPosition) / (speed * time);
		return targetPosition - (targetPosition - pastTargetPosition) / (speed * time) + f0 * Mathf.Exp(-speed * time);
	}
	
	Vector3 SuperSmoothLerp2(Vector3 x0, Vector3 y0, Vector3 yt, float t, float k){
		Vector3 f0 = x0 - y0 + (yt - y0) / (k * t);
		
		return yt - (yt - y0) / (k * t) + f0 * Mathf.Exp(-k * t);
	}
	
	/// <summary>
	/// Creates the spot object on the first call and snaps the camera and history onto the target so
	/// the first lerp starts from rest.
	/// </summary>
	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
		
		if(cameraSpot == null)
			cameraSpot = Instantiate(CameraSpot) as GameObject;
		cameraSpot.transform.position = target.position;
		transform.position = target.position;
		oldCameraPosition = transform.position;
		oldTargetFixedPosition = cameraSpot.transform.position;
		oldTargetPosition = target.position;
	}
	
}
