/*
 * Keeps a bottom layer pinned to the lower screen edge, scrolling sideways with the camera at
 * MoveSpeed. If a "Parallax Bottom Max" object exists, its height acts as a snap point above which
 * the layer only follows the camera halfway.
 */
using UnityEngine;

public class BottomParallax : MonoBehaviour {

    private GameObject mainCamera;
    private float OldCameraX;
    private Transform myTransform, mainCameraTransform;
    private float snapPoint;

    [Range(-1f, 2f)]
    public float MoveSpeed;

    [Range(-15, 15)]
    public float OffSet;

    float decreaser;

	// Use this for initialization
	void Start () {
        // If the object is absent, snapPoint stays 0, which turns off the sticky behaviour in
        // Update.
        if (GameObject.Find("Parallax Bottom Max") != null) {
            snapPoint = GameObject.Find("Parallax Bottom Max").transform.position.y;
        }
        mainCamera = GameObject.Find("Main Camera");
        mainCameraTransform = mainCamera.transform;
        OldCameraX = mainCamera.transform.position.x;
        myTransform = transform;

        myTransform.position = new Vector3(myTransform.position.x, mainCamera.camera.ScreenToWorldPoint(new Vector2(0, 0)).y + OffSet, myTransform.position.z);
	
	}
	
	// Update is called once per frame
	void Update () {
        // Make Bottom Parallax Kind of sticky, only go then down if terrain is going down to far
        if (snapPoint != 0) {
            // Example: a screen bottom at 10 and a snapPoint of 6 give decreaser -4, and half of
            // it is applied, putting the layer at 8 plus OffSet; below the snap point decreaser is
            // 0 and the layer tracks the edge.
            if (mainCamera.camera.ScreenToWorldPoint(new Vector2(0, 0)).y > snapPoint) {
                decreaser = snapPoint - mainCamera.camera.ScreenToWorldPoint(new Vector2(0, 0)).y;
            } else {
                decreaser = 0;
            }
        }

        // X is the sum of this frame's and last frame's camera x times MoveSpeed, e.g. 10 and 9.8
        // at speed 0.5 give 9.9.
        myTransform.position = new Vector3((mainCameraTransform.position.x + OldCameraX) * MoveSpeed, mainCamera.camera.ScreenToWorldPoint(new Vector2(0, 0)).y + (decreaser * 0.5f) + OffSet, myTransform.position.z);
        OldCameraX = mainCamera.transform.position.x;
	}
}
