/*
 * Draws an on-screen arrow pointing from the player toward the object tagged checkpoint. The arrow
 * sits on the horizontal middle line of the view and is labelled with the rounded distance.
 */
using UnityEngine;

public class CheckpointIndicator : MonoBehaviour {

    public GameObject Checkpoint;
    public GameObject Logo;
    public GameObject Pin;
    public GameObject DistanceTextObject;
    public TextMesh Distance;

    bool isWithinRange;
    private bool hasArrived;

    private Transform target;
    private Transform player;
    private Quaternion defaultRotation;

	void Start () {

        target = GameObject.FindGameObjectWithTag("checkpoint").transform;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        defaultRotation = Logo.transform.rotation;

	}
	

	void Update () {

        Vector3 relativePos = target.position - player.position;
        var angle = Mathf.Atan2(relativePos.y, relativePos.x) * Mathf.Rad2Deg;
        // Atan2 measures from the +x axis; adding 90 degrees means a target straight to the right
        // gives a z rotation of 90.
        angle += 90;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        Vector3 viewPos = Camera.main.WorldToViewportPoint(target.position);
        
        viewPos.x = Mathf.Clamp(viewPos.x, 0.1f, 0.9f);
        // Clamping y between 0.5 and 0.5 fixes it at mid-height, while x stays within 10% to 90%
        // of the width, so the arrow never leaves the screen.
        viewPos.y = Mathf.Clamp(viewPos.y, 0.5f, 0.5f);

        // The main camera's viewport point is mapped through the second camera in allCameras, so
        // the scene needs at least two cameras.
        transform.position = Camera.allCameras[1].ViewportToWorldPoint(viewPos);

        // These are reset every frame so the logo and distance text stay upright while the parent
        // rotates.
        Logo.transform.rotation = defaultRotation;
        DistanceTextObject.transform.rotation = defaultRotation;

        // Rounded to whole units, e.g. 123.6 shows as 124 M.
        Distance.text = Vector3.Distance(player.position, target.position).ToString("0") + " M";

       
	}
}
