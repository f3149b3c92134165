/*
 * Rocks the z rotation back and forth between +25 and −25 degrees with SmoothDampAngle. It changes
 * direction once the signed angle to the current target falls to 0.01 degrees or less.
 */
using UnityEngine;

public class HilightRotator : MonoBehaviour {
	
	private float target;
	private float target2;
		
	private bool movingBack = true;
	
	float velocity;
	float velocity2;

	private TextMesh textItem;
	
	void Start () {
	
		target = 25.0f;
		// −25 is written as 335 to match the 0–360 range that eulerAngles.z reports.
		target2 = -25.0f + 360;

	}
	
	void Update () {
		if (movingBack) {
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target, ref velocity, 0.15f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
			
			// z lies in 0 to 360, so the distance to the target is taken as a signed angle.
			if (Mathf.DeltaAngle(transform.eulerAngles.z, target) <= 0.01f) {
				movingBack = false;
			}
		} else {
			float angle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target2, ref velocity, 0.15f);
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
			
			// This is the signed angle from 335 to z, which reaches 0.01 or below once z is at −25
			// or has passed it going down.
			if (Mathf.DeltaAngle(target2, transform.eulerAngles.z) <= 0.01f) {
				movingBack = true;
			}		
		}
	}
}
