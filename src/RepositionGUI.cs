using UnityEngine;

// This script repositions a GUI at a corner of a pixel-based view: Margin is in screen pixels and
// the corner is read from the camera each time Reposition is called.

public class RepositionGUI : MonoBehaviour
{
    public Enums.GUIPosition Position = Enums.GUIPosition.TopLeft;
    public Vector2 Margin = Vector2.zero;
    public Camera GUICamera = null;

    /// <summary>
    /// The margin is measured inward from the chosen corner of the camera's view; z is left
    /// unchanged.
    /// </summary>
    public void Reposition()
    {
        if (GUICamera == null)
        {
            GUICamera = Camera.main;
        }

        Vector3 pixel = Vector3.zero;
        switch (Position)
        {
            case Enums.GUIPosition.TopLeft:
                pixel = new Vector3(Margin.x, GUICamera.pixelHeight - Margin.y, 0f);
                break;
            case Enums.GUIPosition.TopRight:
                pixel = new Vector3(GUICamera.pixelWidth - Margin.x, GUICamera.pixelHeight - Margin.y, 0f);
                break;
            case Enums.GUIPosition.BottomLeft:
                pixel = new Vector3(Margin.x, Margin.y, 0f);
                break;
            case Enums.GUIPosition.BottomRight:
                pixel = new Vector3(GUICamera.pixelWidth - Margin.x, Margin.y, 0f);
                break;
        }

        Vector3 world = GUICamera.ScreenToWorldPoint(pixel);
        transform.position = new Vector3(world.x, world.y, transform.position.z);
    }
}
