/*
 * Pins this object to a corner of the world-space view centered on the origin, inset by Margin.
 * Start can shrink it for narrow aspect ratios, places it, and subscribes to
 * GameInfo.repositionListener so later size changes move it again; OnDestroy unsubscribes. Run
 * repeats the placement every frame.
 */
using UnityEngine;

// This script repositions a GUI using a world camera instead of a pixel-based one.

public class RepositionGUIWorldPosition : MonoBehaviour
{
    public Enums.GUIPosition Position = Enums.GUIPosition.TopLeft;
    public Vector2 Margin = Vector2.zero;
    public Camera GUICamera = null;
    public bool UseSprite = false;
    public bool Run = false;

    private float halfWidth = 0.0f;
    private float halfHeight = 0.0f;
    private Vector3 startPosition = Vector3.zero;
    private Vector3 endPosition = Vector3.zero;
    private Camera currentCamera = null;
    private SpriteRenderer spriteRenderer = null;

    // Scaling factor for portrait mode.
    public bool useScale = false;
    protected float Scale = 1.0f;
   
    void Start()
    {
        if(GUICamera == null)
        {
            GUICamera = Camera.main;
        }

        if(useScale)
        {
            // Scale is aspect divided by 1.78, capped at 1: 16:9 landscape keeps 1, a 1080x1920
            // portrait screen gives about 0.32. It is applied to localScale once and to the margin
            // on each placement.
            float aspectRatio = (float)GUICamera.pixelWidth / (float)GUICamera.pixelHeight;
            Scale = Mathf.Min(1.0f, aspectRatio / 1.78f);
            transform.localScale *= Scale;
        }

        // Later changes of the world size arrive through repositionListener.
        GameInfo.repositionListener += Reposition;

        Reposition();
    }

    void Update()
    {
        if (Run)
        {
            Reposition();
        }
    }
    
	/// <summary>
	/// With a world of 20 by 10, TopLeft and margin (1, 0.5), the object goes to (-9, 4.5) and
	/// keeps its z; a Position outside the four cases leaves it in place.
	/// </summary>
	private void Reposition()
    {
        halfWidth = GameInfo.GetWorldWidth() * 0.5f;
        halfHeight = GameInfo.GetWorldHeight() * 0.5f;

        Vector2 margin = Margin;
        if (useScale)
        {
            margin *= Scale;
        }

        switch(Position)
        {
            case Enums.GUIPosition.TopLeft:
                transform.position = new Vector3(margin.x - halfWidth, halfHeight - margin.y, transform.position.z);
                break;
            case Enums.GUIPosition.TopRight:
                transform.position = new Vector3(halfWidth - margin.x, halfHeight - margin.y, transform.position.z);
                break;
            case Enums.GUIPosition.BottomLeft:
                transform.position = new Vector3(margin.x - halfWidth, margin.y - halfHeight, transform.position.z);
                break;
            case Enums.GUIPosition.BottomRight:
                transform.position = new Vector3(halfWidth - margin.x, margin.y - halfHeight, transform.position.z);
                break;
        }
    }

    void OnDestroy()
    {
        GameInfo.repositionListener -= Reposition;
    }
}
