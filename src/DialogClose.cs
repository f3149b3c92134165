using UnityEngine;

/// <summary>
/// Hides this object's parent when a tap is released inside its 2D collider.
/// </summary>
public class DialogClose : MonoBehaviour
{

    private bool fingerDown;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //If the Finger is Down
        if (Input.GetMouseButtonDown(0))
        {
            fingerDown = true;
        }

        //If the user isn't touching the screen anymore
        if (Input.GetMouseButtonUp(0))
        {
            fingerDown = false;
            //Store the Input Point
            Vector2 inputPoint = Input.mousePosition;
            //Transform it from Screen to World Space to use Overlap Function
            Vector3 worldPosition = Camera.allCameras[1].ScreenToWorldPoint(inputPoint);
            Vector2 WorldPoint = new Vector2(worldPosition.x, worldPosition.y);
            //Check if the ScreenPoint is inside the Collision Bounds
            if (collider2D.OverlapPoint(WorldPoint))
            {
                transform.parent.gameObject.SetActive(false);
            }

        }
    }
}
