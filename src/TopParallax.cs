/*
 * Keeps a top parallax layer near the top of the view and scrolls it horizontally with the camera.
 */
using UnityEngine;

public class TopParallax : MonoBehaviour {
	GameObject mainCamera;
	float OldCameraX;
	
	Transform myTransform;
	Transform mainCameraTransform;

	[Range(-1.0f, 2.0f)]
	public float MoveSpeed;
	float snapPoint;
	float decreaser;
	
	// Use this for initialization
	void Start () {
		if(GameObject.Find("Parallax Top Min") != null)
		{
			// Without the "Parallax Top Min" marker the snap height stays 0.
			snapPoint = GameObject.Find("Parallax Top Min").transform.position.y;
		}
		mainCamera = GameObject.Find("Main Camera");
		mainCameraTransform = mainCamera.transform;
		OldCameraX = mainCamera.transform.position.x;
		
		myTransform = this.transform;
		myTransform.position = new Vector3(myTransform.position.x, mainCamera.camera.ScreenToWorldPoint(new Vector2(1, 1)).y, myTransform.position.z);

    }
	
	// Update is called once per frame
	void Update () {
		if(mainCamera.camera.ScreenToWorldPoint(new Vector2(mainCamera.camera.pixelWidth, mainCamera.camera.pixelHeight)).y > snapPoint)
		{
			// How far the top edge of the view rises above the snap point; the layer follows 75
			// percent of it.
			decreaser = mainCamera.camera.ScreenToWorldPoint(new Vector2(mainCamera.camera.pixelWidth, mainCamera.camera.pixelHeight)).y - snapPoint;
		}
		else
		{
			decreaser = 0;
		}
		// The x is the sum of this frame's and last frame's camera x, scaled by MoveSpeed.
		myTransform.position = new Vector3((mainCameraTransform.position. x + OldCameraX) * MoveSpeed, snapPoint + decreaser * 0.75f, myTransform.position.z);
		OldCameraX = mainCamera.transform.position.x;
	}
}
