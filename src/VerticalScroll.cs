/*
 * Scrolls a list of children vertically by touch, lets it coast after release, and eases it back
 * when it runs past either end. OnEnable sets up a shared scroll camera for the window, chosen by
 * its object name. Start then places the top limit from the child count, and Update moves Target
 * each frame. Drag state lives in static MenuEvents fields shared with other scrollers:
 * OnMouseDown records the start point and sets the vertical flag, and OnMouseUp clears it.
 */
using UnityEngine;

public class VerticalScroll : MonoBehaviour
{
    public GameObject ScrollCamera;

    public Transform Target;
    public Transform TopSnap;
    public Transform BottomSnap;

    public float ScrollCameraSize;

    public float offSet;

    /// <summary>
    /// Last frame's vertical movement, kept after release to drive the coasting.
    /// </summary>
    private float translation;

    private Vector3 snapVelocity;

    protected BoxCollider2D DragArea;

    public bool scrollDisable = false;

    protected virtual void Start()
    {
        if (TopSnap == null)
            TopSnap = transform.FindChild("Top Snap Point");
        if (BottomSnap == null)
            BottomSnap = transform.FindChild("Bottom Snap Point");

        // Runs after OnEnable, which assigns DragArea. The top limit sits one list height above
        // the bottom limit, minus the visible area: 10 children at offSet 1.5, bottom y -2 and
        // area height 6 give 15 - 2 - 6 = 7.
        TopSnap.transform.localPosition = new Vector3(0, Target.childCount * offSet + BottomSnap.localPosition.y - DragArea.size.y);
    }
	
	// Update is called once per frame
	void Update () 
	{
        //If dragging then Scroll
        if ((MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved) || (MenuEvents.IsVerticalScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved)) 
		{
            Vector2 mousePos = Input.GetTouch(0).position;
            // While disabled, the touch is ignored and the old reference point is not updated.
            if (scrollDisable)
                return;
            //Calculate Delta of mouse movement
            MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);

			// Change in world y since the previous frame, so the list follows the finger one to
			// one.
			translation = MenuEvents.MouseWP.y - MenuEvents.OldMouseWP.y;
			
            //Move Camera
			Target.Translate(Vector2.up * translation);

            //Change old position to new position
			MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		}
        else
        {
            //Scroll with a decelatearion -> moments
            if (Mathf.Abs(translation) > 0.1f)
            {
                // Coasting loses one unit of speed per second: at 60 frames per second, 0.5 drops
                // about 0.017 a frame and stops after roughly 24 frames, once it reaches 0.1.
                if (translation < 0)
                    translation += Time.deltaTime;
                else if (translation > 0)
                    translation -= Time.deltaTime;

                Target.Translate(Vector2.up * translation);
            }


			//Snap to Top
			if(Target.position.y > TopSnap.position.y)
			{			
				// Zeroing translation keeps the coasting from fighting the snap; SmoothDamp brings
				// the list to the limit in about 0.2 seconds.
				translation = 0;
				Target.position = Vector3.SmoothDamp(Target.position, TopSnap.position, ref snapVelocity, .2f);
			}
			//Snap to Bottom
            else if (Target.position.y < BottomSnap.position.y)
			{			
				translation = 0;
				Target.position = Vector3.SmoothDamp(Target.position, BottomSnap.position, ref snapVelocity, .2f);
			}
		}
	}
    
    //Signals that mouse is down
	private void OnMouseDown()
	{
        MenuEvents.IsVerticalScrolling = true;
        //Take mouse world pos
        Vector2 mousePos = Input.mousePosition;
        MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
	}

    //Mouse has been released then stop scrolling
	private void OnMouseUp()
	{
        MenuEvents.IsVerticalScrolling = false;
	}

    void OnEnable()
    {
        DragArea = transform.FindChild("Drag Area").GetComponent<BoxCollider2D>();

        ScrollCamera.SetActive(true);
        ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(DragArea);
        ScrollCamera.GetComponent<Camera>().orthographicSize = ScrollCameraSize;

        //Set a starting point for each window
        switch(this.gameObject.name)
        {
            // Each known window gets its own camera start position and culling mask; any other
            // name keeps the camera's previous ones. For achievements, the mask depends on whether
            // their tutorial is done.
            case "Achievements Container":
                ScrollCamera.transform.position = new Vector3(0, .05f, 0);
                if(PlayerProgression.AchievementTutorialCompleted)
                    ScrollCamera.GetComponent<Camera>().cullingMask = 4096;
                else
                    ScrollCamera.GetComponent<Camera>().cullingMask = 4128;
                break;
            case "Tab 3 Content":
                ScrollCamera.transform.position = new Vector3(-3, -.51f, 0);
                ScrollCamera.GetComponent<Camera>().cullingMask = 4128;
                break;
            case "Quick Shop":
                ScrollCamera.transform.position = new Vector3(4.52f, -.5f, 0);
                ScrollCamera.GetComponent<Camera>().cullingMask = 4096;
                break;
            case "Notice Dialog":
                ScrollCamera.transform.position = Vector3.zero;
                ScrollCamera.GetComponent<Camera>().cullingMask = 4096;
                break;
        }
    }

    void OnDisable()
    {
        // Unity's null check also covers a camera object that has already been destroyed, so
        // deactivation is skipped in that case.
        if (ScrollCamera != null)
            ScrollCamera.SetActive(false);
    }

}
