using UnityEngine;

/// <summary>
/// Copies the target's x and y each frame while keeping this object's own depth.
/// </summary>
public class CameraFollow : MonoBehaviour
{

    public Transform target;
    // The position that that camera will be following.

    void Start()
    {
        // Falls back to the main camera when no target is assigned.
        if (target == null)
        {
            target = Camera.main.transform;
        }
    }

    // At the end of every frame, the camera moves to match the target's position.
    void LateUpdate()
    {
        // Keeping z stops the camera from collapsing onto the target's depth plane.
        Vector3 newPosition = new Vector3(target.position.x, target.position.y, transform.position.z);
        transform.position = newPosition;
    }
}
