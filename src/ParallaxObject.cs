/*
 * Moves a background layer by a fraction of each camera step, read from SmoothCamera2D's
 * oldCameraPosition, to give a parallax depth effect. Start places it at the main camera's x and
 * at the camera's y plus OffSet.
 */
using UnityEngine;

public class ParallaxObject : MonoBehaviour {

    private GameObject mainCamera;
    private float OldCameraX, OldCameraY;
    private Transform myTransform, mainCameraTransform;
    private SpriteRenderer parallaxSprite;
    private Camera camera;

    [Range(-1f, 2f)]
    public float MoveSpeedX;
    [Range(-1f, 2f)]
    public float MoveSpeedY;

    [Range(-30, 30)]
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

        // While Follow is false the stored camera position is not refreshed, so turning it back on
        // applies the whole camera move since then in one step.
        if (this.Follow == true) {
            if (OldCameraX != SmoothCamera2D.instance.oldCameraPosition.x || OldCameraY != SmoothCamera2D.instance.oldCameraPosition.y) {
                // Example: if the camera moves 2 right and 1 up with MoveSpeedX 0.5 and MoveSpeedY
                // 0, the layer moves 1 right and stays level; a speed of 1 moves it with the
                // camera.
                myTransform.Translate(Vector2.right * (SmoothCamera2D.instance.oldCameraPosition.x - OldCameraX) * this.MoveSpeedX + Vector2.up * (SmoothCamera2D.instance.oldCameraPosition.y - OldCameraY) * this.MoveSpeedY);
            }
            OldCameraX = SmoothCamera2D.instance.oldCameraPosition.x;
            OldCameraY = SmoothCamera2D.instance.oldCameraPosition.y;
        }

	}
}
