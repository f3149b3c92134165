/*
 * Holds a wheel at a fixed local x: 1.5 s after Start it records the current local x, and from
 * then on each LateUpdate sets the local position to that x, the current y and a z of -0.33.
 */
using UnityEngine;

public class WheelLocationFix : MonoBehaviour
{
    public float xPosition;

    private bool positionCollected;

    public Vector3 wheelPosition;

    private void Start()
    {
        xPosition = transform.localPosition.x;
        Invoke("CollectWheelPosition", 1.5f);
    }

    public void CollectWheelPosition()
    {
        xPosition = transform.localPosition.x;
        positionCollected = true;
		
        Debug.Log("Collected");
    }

    private void LateUpdate()
    {
        if (positionCollected)
        {
            wheelPosition = new Vector3(xPosition, transform.localPosition.y, -0.33f);
            transform.localPosition = wheelPosition;
        }
    }
}
