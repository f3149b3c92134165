/*
 * Slides an object in whenever it is enabled: OnEnable shifts it 15 units off its resting place
 * toward StartPoint, then Update damps it past the resting place by OffLap and, once within 0.1 of
 * that overshoot, damps it back. The resting place comes from the first enable, so later enables
 * restart from the same spot.
 */
using UnityEngine;

public class NotificationAnimation : MonoBehaviour {

    public Enums.Direction StartPoint = Enums.Direction.Left;
    [Range(0.0f, 1.0f)] public float Slow = 0.125f;
    [Range(0.5f, 2.0f)] public float OffLap = 1.0f;

    private float distance = 15.0f;
    private bool throwBack;
    private bool isAnimating;
    private Transform myTransform;
    private Vector3 startPosition;
    private Vector3 overshootPosition;
    private Vector3 velocity;
    private Vector3 velocity2;

    void OnEnable()
    {
        isAnimating = true;
        throwBack = false;

        myTransform = transform;

        // A zero vector counts as not yet recorded, so an object first placed exactly at the
        // origin is re-read on each enable.
        if (startPosition == Vector3.zero)
            startPosition = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);

        switch(StartPoint)
        {
            case Enums.Direction.Left:
                // Translate uses local axes, so rotation changes the offset direction. From the
                // left with rest x 2 and OffLap 1, the object starts at -13, overshoots to 3, then
                // settles at 2.
                myTransform.Translate(Vector3.right * -distance);
                overshootPosition = new Vector3(startPosition.x + OffLap, startPosition.y, startPosition.z);
                break;
            case Enums.Direction.Right:
                myTransform.Translate(Vector3.right * distance);
                overshootPosition = new Vector3(startPosition.x - OffLap, startPosition.y, startPosition.z);
                break;
            case Enums.Direction.Up:
                myTransform.Translate(Vector3.up * distance);
                overshootPosition = new Vector3(startPosition.x , startPosition.y - OffLap, startPosition.z);
                break;
            case Enums.Direction.Down:
                myTransform.Translate(Vector3.up * -distance);
                overshootPosition = new Vector3(startPosition.x, startPosition.y + OffLap, startPosition.z);
                break;
            // No overshoot target is set for other directions, so overshootPosition keeps its previous
            // value, or zero.
            default:
                myTransform.Translate(Vector3.up * distance);
                break;
        }
    }

    // Update is called once per frame
    void Update () {
        if (isAnimating)
        {
            if (!throwBack)
            {
                myTransform.position = Vector3.SmoothDamp(myTransform.position, overshootPosition, ref velocity, Slow);
                if (Vector3.Distance(myTransform.position, overshootPosition) < 0.1f)
                    throwBack = true;
            }
            else
                myTransform.position = Vector3.SmoothDamp(myTransform.position, startPosition, ref velocity2, Slow);
        }
    }
}
