/*
 * Slides a window in from off screen whenever it is enabled, overshooting its rest position
 * slightly before settling back. OnEnable records the rest position, moves the window away along
 * StartPoint and sets the overshoot target. Update eases toward the overshoot and then back to the
 * rest position, and a coroutine ends the motion after one second wherever the window is.
 */
using UnityEngine;
using System.Collections;

public class WindowAnimation : MonoBehaviour
{
    private Transform myTransform;

    [Range(0, 1)]
    public float Slow = 0.125f;

    [Range(0.5f, 2)]
    public float OffLap = 1;

    /// <summary>
    /// How far, in units, the window is moved away before it slides in.
    /// </summary>
    private float distance = 15;

    private bool throwBack;
    private bool isAnimating;

    public Enums.Direction StartPoint;

    private Vector3 startPosition;

    /// <summary>
    /// Point OffLap units past the rest position on the far side. A window entering from the left
    /// with rest x 0 and OffLap 1 starts at x -15, heads to x 1, then returns to 0.
    /// </summary>
    private Vector3 overshootPosition;

    private Vector3 velocity;
    /// <summary>
    /// Each phase has its own SmoothDamp velocity, so the return does not reuse the inbound phase's
    /// speed.
    /// </summary>
    private Vector3 velocity2;

    void OnEnable()
    {
        isAnimating = true;
        throwBack = false;


        myTransform = transform;

        // The rest position is captured only while it is still zero, so later enables reuse the
        // first recorded one.
        if (startPosition == Vector3.zero)
            startPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, myTransform.localPosition.z);

        switch(StartPoint)
        {
            case Enums.Direction.Left:
                myTransform.Translate(Vector3.right * -distance);
                overshootPosition = new Vector3(startPosition.x + OffLap, startPosition.y, startPosition.z);
                break;
            case Enums.Direction.Right:
                myTransform.Translate(Vector3.right * distance);
                overshootPosition = new Vector3(startPosition.x - OffLap, startPosition.y, startPosition.z);
                break;
            case Enums.Direction.Up:
                myTransform.Translate(Vector3.up * distance);
                overshootPosition = new Vector3(startPosition.x, startPosition.y - OffLap, startPosition.z);
                break;
            case Enums.Direction.Down:
                myTransform.Translate(Vector3.up * -distance);
                overshootPosition = new Vector3(startPosition.x, startPosition.y + OffLap, startPosition.z);
                break;
            default:
                myTransform.Translate(Vector3.up * distance);
                break;
        }

        StartCoroutine(StopAnimating());

    }
	
	// Update is called once per frame
	void Update () {
        if(isAnimating)
        {
            if (!throwBack)
            {
                myTransform.localPosition = Vector3.SmoothDamp(myTransform.localPosition, overshootPosition, ref velocity, Slow);
                if ( Vector3.Distance(myTransform.localPosition, overshootPosition) < 0.1f)
                    throwBack = true;
            }
            else
            {
                myTransform.localPosition = Vector3.SmoothDamp(myTransform.localPosition, startPosition, ref velocity2, Slow);
            }
        }

	}

    IEnumerator StopAnimating()
    {
        yield return new WaitForSeconds(1);
        isAnimating = false;
    }


}
