/*
 * Returns to the menu through the preloader scene when a mouse or touch release lands on this
 * object's 2D collider.
 */
using UnityEngine;

public class EndRaceButton : MonoBehaviour {

    bool fingerDown;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0)) {
            fingerDown = true;
        }

        // Only the release is tested, so a press that starts elsewhere and ends on the button
        // still counts.
        if (Input.GetMouseButtonUp(0)) {
            {
                fingerDown = false;
                Vector2 mousePosition = Input.mousePosition;

                // The release point is converted through the second camera in allCameras, so the
                // hit test uses that camera's view rather than the main one.
                Vector3 worldPoint = Camera.allCameras[1].ScreenToWorldPoint(mousePosition);
                Vector2 point = new Vector2(worldPoint.x, worldPoint.y);

                if (collider2D.OverlapPoint(point)) {
                    GameInfo.NextScene = Enums.Scene.Menu;
                    Application.LoadLevel("PreloaderScene");
                }

            }
        }

	}
}
