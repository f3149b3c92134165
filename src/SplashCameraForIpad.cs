/*
 * Widens the view on screens narrower than 1.78:1 by scaling the orthographic size.
 */
using UnityEngine;

public class SplashCameraForIpad : MonoBehaviour {
	public Camera mainCamera;	

	// Use this for initialization
	void Start () {
		if(mainCamera == null)
		{
			mainCamera = Camera.main;
		}

		float pixelCameraWidth = mainCamera.pixelRect.width;
		float pixelCameraHeight = mainCamera.pixelRect.height;
		
		if(pixelCameraWidth / pixelCameraHeight < 1.78f)
		{
			// At 1024×768 the aspect is 1.33, so the size becomes 17.8 × 0.75 = 13.35.
			mainCamera.orthographicSize = 17.8f * (pixelCameraHeight / pixelCameraWidth); 
		}

	}
}
