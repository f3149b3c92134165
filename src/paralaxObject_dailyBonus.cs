/*
 * Daily-bonus parallax layer that shifts by MoveSpeedX and MoveSpeedY times each change of
 * SmoothCameraDailyBonus.oldCameraPosition, after being placed at the main camera's x and at its y
 * plus OffSet.
 */
using UnityEngine;

public class paralaxObject_dailyBonus : MonoBehaviour {

    private GameObject mainCamera;
    private float OldCameraX, OldCameraY;
    private Transform myTransform, mainCameraTransform;

    [Range(-1f, 2f)]
    public float MoveSpeedX;
    [Range(-1f, 2f)]
    public float MoveSpeedY;

    [Range(-15, 15)]
    public float OffSet;
    public bool Follow = true;

    
	void Start () {

        mainCamera = Camera.main.gameObject;
        mainCameraTransform = mainCamera.transform;
        OldCameraX = mainCameraTransform.position.x;
        OldCameraY = mainCameraTransform.position.y;
        myTransform = transform;

        myTransform.position = new Vector3(mainCameraTransform.position.x, mainCameraTransform.position.y + OffSet, myTransform.position.z);

	}
	
	void LateUpdate () {

        // With Follow off the stored values are not updated, so re-enabling applies the full
        // accumulated camera move at once.
        if (this.Follow == true) {
            // The first frame's step is measured from the main camera's Start position to the
            // smoothing camera's stored one. Example: a step of 4 right with MoveSpeedX 0.25
            // shifts the layer 1.
            if (OldCameraX != SmoothCameraDailyBonus.instance.oldCameraPosition.x || OldCameraY != SmoothCameraDailyBonus.instance.oldCameraPosition.y) {
                myTransform.Translate(Vector2.right * (SmoothCameraDailyBonus.instance.oldCameraPosition.x - OldCameraX) * this.MoveSpeedX + Vector2.up * (SmoothCameraDailyBonus.instance.oldCameraPosition.y - OldCameraY) * this.MoveSpeedY);
            }
            OldCameraX = SmoothCameraDailyBonus.instance.oldCameraPosition.x;
            OldCameraY = SmoothCameraDailyBonus.instance.oldCameraPosition.y;
        }
	}
}
