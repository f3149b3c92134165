using UnityEngine;

/// <summary>
/// Slides the logo off to y = 15 or back with a dip of OffLap below its start, toggling each call.
/// </summary>
public class LogoAnimation : MonoBehaviour {
	public Enums.Direction StartPoint;
	bool throwBack = false;
	
	[Range(0,1)]
	public float Slow = .125f;
	
	[Range(.5f, 2)]
	public float OffLap = 1;
	
	
	bool isAnimating;
	
	Transform myTransform;
	
	Vector3 startPosition;
	Vector3 overshootPosition;
	
	Vector3 hidePosition;
	
	Vector3 velocity;
	Vector3 velocity2;
	
	bool visible = true;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		
		startPosition = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
		overshootPosition = new Vector3(startPosition.x, startPosition.y - OffLap, startPosition.z);
		
		// Only y changes when hiding, so the logo leaves vertically.
		hidePosition = new Vector3(startPosition.x, 15, myTransform.position.z);
	}
	
	// Update is called once per frame
	void Update () {	
		if (isAnimating) {
			if (!visible) {
				// When showing, it first overshoots down to overshootPosition and then settles back up
				// to startPosition.
				if (!throwBack) {
					 
					myTransform.position = Vector3.SmoothDamp(myTransform.position, overshootPosition, ref velocity, Slow);
					
					if (Vector3.Distance(myTransform.position, overshootPosition) < .1f) {
						throwBack = true;
					}
				} else {
					myTransform.position = Vector3.SmoothDamp(myTransform.position, startPosition, ref velocity2, Slow);
				}
			} else {
				myTransform.position = Vector3.SmoothDamp(myTransform.position, hidePosition, ref velocity2, Slow);
			}
		}
	}
	
	public void Toggle() {
		isAnimating = true;
		// Showing starts with the overshoot to overshootPosition.
		throwBack = false;
		
		// Animation runs for a fixed 3 seconds, then Flag stops it and flips the visible state.
		Invoke("Flag", 3);
	}
	
	private void Flag() {
		isAnimating = false;
		throwBack = false;
		visible = !visible;		
	}
}
