using UnityEngine;

/// <summary>
/// Rocks the z rotation between 25 and -25 degrees.
/// </summary>
public class HilightRotator : MonoBehaviour {
	
	private float target;
	private float target2;
		
	private bool movingBack = true;
	
	float velocity;
	float velocity2;

	private TextMesh textItem;
	
	void Start () {
	
		target = 25.0f;
		// -25 is stored as 335 because eulerAngles.z is always reported in 0 to 360.
		target2 = -25.0f + 360;

	}
	
	void Update () {
		if (movingBack) {
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target, ref velocity, 0.15f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
			
			// Because z lies in 0 to 360, angles near 335 already satisfy >= 24.99, so this test
			// can flip early on the way back.
			if (transform.eulerAngles.z >= target - 0.01) {
				movingBack = false;
			}
		} else {
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target2, ref velocity, 0.15f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
			
			if (transform.eulerAngles.z <= target2 - 0.01) {
				movingBack = true;
			}		
		}
	}
}
