/*
 * Scrolls a vertical achievements list by touch drag, with momentum and snap-back. A press on this
 * object sets the shared MenuEvents scrolling flag, and Update then moves the container by each
 * frame's finger delta. After release, the last delta decays while the container eases back toward
 * TopSnapPoint or BottomSnapPoint if it was dragged past either.
 */
using UnityEngine;

public class AchievementsScroll : MonoBehaviour {

	public GameObject ScrollCamera;
	public GameObject ScrollContainer;
	public GameObject TopSnapPoint;
	public GameObject BottomSnapPoint;
	
	private float translation;
	Vector3 velocity = Vector3.zero;
	Vector3 velocity2 = Vector3.zero;
	
	
	
	private Transform achievementsTransform;
	GameObject[] achievementButtons;

	
	// Use this for initialization
	void Start () {
		achievementsTransform = ScrollContainer.transform;
	}
	




	// Update is called once per frame
	void Update () {
		if (MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Moved) {
			Vector2 touchPosition = Input.GetTouch (0).position;
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint (touchPosition);
			// The world-space y delta since the previous frame, which is kept after release as the
			// momentum value.
			translation = MenuEvents.MouseWP.y - MenuEvents.OldMouseWP.y;
			achievementsTransform.Translate (Vector2.up * translation);
			MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		} else {

			// Momentum shrinks by deltaTime each frame until it is 0.1 or less; for example, 0.5
			// at 60 fps stops after about 24 frames.
			if (Mathf.Abs (translation) > 0.1f) {
				if (translation < 0) {
					translation += Time.deltaTime;
				}else if (translation > 0)
					translation -= Time.deltaTime;

				achievementsTransform.Translate (Vector2.up * translation);
			}
				
			if(achievementsTransform.position.y > TopSnapPoint.transform.position.y){
				translation = 0;
				// Zeroing translation cancels momentum so it does not fight the snap, and each
				// snap target keeps its own SmoothDamp velocity.
				achievementsTransform.position = Vector3.SmoothDamp( achievementsTransform.position, TopSnapPoint.transform.position, ref velocity, 0.2f);
			}else if(achievementsTransform.position.y < BottomSnapPoint.transform.position.y){
				translation = 0;
				achievementsTransform.position = Vector3.SmoothDamp( achievementsTransform.position, BottomSnapPoint.transform.position, ref velocity2, 0.2f);
			}
		}
				

	}
	
	void OnMouseDown(){
		MenuEvents.IsScrolling = true;
		Vector2 touchPosition = Input.mousePosition;
		MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint (touchPosition);	
		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
	}
	
	void OnMouseUp(){
		MenuEvents.IsScrolling = false;
	}

	void OnEnable () {
		this.ScrollCamera.SetActive (true);
		this.ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider (transform.FindChild ("Drag Area").GetComponent<BoxCollider2D>());
		this.ScrollCamera.GetComponent<Camera>().orthographicSize = 3.5f;
	}

	void OnDisable () {
		if (ScrollCamera != null)
			this.ScrollCamera.SetActive (false);
	}
}
