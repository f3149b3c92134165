using UnityEngine;

/// <summary>
/// Slides the object up or down by OffSet and back to where it started, one step per Toggle call.
/// </summary>
public class DropDown : MonoBehaviour
{

    #region Variables
    private Transform myTransform;

    private Vector3 targetPosition;
    private Vector3 startPoint;

    public float OffSet;//how far to move
    [Range(0.0f, 1.0f)]
    public float Slow;//the slowness of the slide to final position
    public bool Visible;//is the container visible

    private Vector3 velocity = Vector3.zero;

    private bool isSliding;
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Start()
    {
        // The start point is captured once, so a Toggle made before Start runs has no home
        // position to return to.
        myTransform = transform;
        //set that start position
        startPoint = myTransform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // isSliding is never cleared, so SmoothDamp keeps running every frame once the first
        // Toggle has happened.
        if (isSliding)
        {
            //Slide the panel
            myTransform.localPosition = Vector3.SmoothDamp(myTransform.localPosition, targetPosition, ref velocity, Slow);
        }
    }
    #endregion


    #region Functions
    public void Toggle()
    {
        //change the visibility
        Visible = !Visible;
        isSliding = true;

        //if visible set drop position, else return to start position
        if (Visible)
        {
            //set final position
            targetPosition = new Vector3(startPoint.x, startPoint.y + OffSet, startPoint.z);
        }
        else
        {
            //return to start position
            targetPosition = startPoint;
        }
    }
    #endregion
}
