/*
 * Every LateUpdate, sets this wheel joint's suspension angle to the connected body's right
 * direction, in local degrees, plus 90.
 */
using UnityEngine;

public class SuspensionFix : MonoBehaviour
{

    private void LateUpdate()
    {
        WheelJoint2D wheelJoint = GetComponent<WheelJoint2D>();
        JointSuspension2D suspension = wheelJoint.suspension;
        Vector2 connectedRight = transform.InverseTransformDirection(wheelJoint.connectedBody.transform.right);
        float angle = Mathf.Atan2(connectedRight.y, connectedRight.x) * 57.29578f;
        suspension.angle = angle + 90f;
        // JointSuspension2D is a struct, so the edited copy must be assigned back to take effect.
        wheelJoint.suspension = suspension;
    }
}
