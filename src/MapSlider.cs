/*
 * Slides this object in from local x -100: Invoke waits half a second, then FixedUpdate damps x
 * toward 0 with a one-second smooth time and disables the component once x passes -1.
 */
using UnityEngine;

public class MapSlider : MonoBehaviour {

    private Transform myTransform;

    private float xVelocity = 0.0f;
    private Vector2 velocity;

    private bool pauseOver = false;

	// Use this for initialization
	void Start () {
        myTransform = transform;
        myTransform.localPosition = new Vector3(-100, myTransform.localPosition.y, myTransform.localPosition.z);
        Invoke("ShortPause", 0.5f);
    }
	
	void FixedUpdate () {

        if(myTransform.localPosition.x < -1 && pauseOver)
        {
            float xPositionDamp = Mathf.SmoothDamp(myTransform.localPosition.x, 0f, ref xVelocity, 1f);
            myTransform.localPosition = new Vector3(xPositionDamp, myTransform.localPosition.y, myTransform.localPosition.z);
        }
        else if(pauseOver)
        {
            enabled = false;
        }
	}

    private void ShortPause()
    {
        pauseOver = true;
    }
}
