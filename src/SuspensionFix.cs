using UnityEngine;

public class SuspensionFix : MonoBehaviour
{

    private void LateUpdate()
    {
        WheelJoint2D component = GetComponent<WheelJoint2D>();
        JointSuspension2D suspension = component.suspension;
        Vector2 vector = transform.InverseTransformDirection(component.connectedBody.transform.right);
        float num = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
        suspension.angle = num + 90f;
        component.suspension = suspension;
    }
}
