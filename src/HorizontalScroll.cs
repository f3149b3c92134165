/*
 * Base for a sideways-scrolling menu, where T is the subclass itself so instance returns the
 * concrete type. While a touch is down and shared MenuEvents flags mark scrolling, the container
 * follows the finger's world-space x movement. After release the last per-frame delta keeps moving
 * it and decays. Once under 0.01, the container eases so the chosen snap point sits at centerX.
 * Subclasses hook in through Init, OnStartMoving, OnStopMoving, CheckCurrentSnapPoint and
 * GetCurrentObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorizontalScroll<T> : MonoBehaviour where T : HorizontalScroll<T> {
	public enum ScrollMode {Scroll, Button}

	#region Static Variables
	private static T _instance;
	public float centerX;
	#endregion

	#region Variables
	public ScrollMode mode;

	public GameObject ScrollContainer;

	protected List<GameObject> snapPoints;

	protected GameObject closestSnapPoint;
	
	protected float translation;
	
	protected Transform ScrollTransform;
	
	protected Vector3 velocity = Vector3.zero;
	
	protected Vector3 startPosition;
	public bool scrollable = true;
	#endregion
	#region Properties
	public static T instance {
		get {
			if (!_instance) _instance = GameObject.FindObjectOfType<T>();
			
			return _instance;
		}
	}
	#endregion
	#region Unity events
	
	protected virtual void Start() {
		ScrollTransform = ScrollContainer.transform;
		
		
		startPosition = ScrollTransform.transform.position;
		
		// Unless the subclass has already built its list, every object tagged snap_point in the
		// scene is collected, not just those under this container.
		if (snapPoints == null)
			snapPoints = new List<GameObject>(GameObject.FindGameObjectsWithTag("snap_point"));
		
		Init();
	}

	public virtual void Init () {
		// In Button mode the snap point is not recomputed, so closestSnapPoint must be set before
		// easing can run.
		mode = ScrollMode.Button;
	}

	protected virtual void Update () {
		// An empty list has nothing to ease toward.
		if (snapPoints.Count == 0) return;
		CheckCurrentSnapPoint();
		if (((MenuEvents.IsScrolling && Input.touchCount > 0 && (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved))
				|| (MenuEvents.IsHorizontalScrolling && Input.touchCount > 0 && (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)))) {
			Vector2 screenPosition = Input.GetTouch(0).position;
			// When not scrollable, the frame ends before the container, the mode or the stored
			// touch point change.
			if (!scrollable) return;

			OnStartMoving();
			
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(screenPosition);
			
			// The delta is in world units per frame. It stays in translation after release and
			// drives the momentum branch below.
			translation = MenuEvents.MouseWP.x - MenuEvents.OldMouseWP.x;
			
			closestSnapPoint = null;
			
			ScrollTransform.Translate(Vector2.right * translation);
			
			MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		} else if (Mathf.Abs(translation) < 0.01f) {
			if (mode == ScrollMode.Scroll) {
				closestSnapPoint = GetClosestSnapPoint();
			}

			// Subtracting the snap point's offset from centerX gives the container position that
			// lands the snap point on centerX. For example, with the container at x 2, the snap
			// point at 3 and centerX 0, the target is −1, moving the snap point to 0.
			Vector3 newPos = Vector3.SmoothDamp(ScrollTransform.position, 
				(ScrollTransform.position - closestSnapPoint.transform.position + new Vector3(centerX, 0, ScrollTransform.position.z)),
				ref velocity, 
				0.1f);

			// y and z are pinned to their start values so the easing moves the container only
			// along x.
			newPos.y = startPosition.y;
			newPos.z = startPosition.z;
			ScrollTransform.transform.position = newPos;

			// Holds the remaining x distance to the target. OnStopMoving fires on every frame it
			// stays under 0.05, and the easing carries on meanwhile.
			float diff = newPos.x - (ScrollTransform.position - closestSnapPoint.transform.position + new Vector3(centerX, 0, ScrollTransform.position.z)).x;
			if (Mathf.Abs(diff) < 0.05f) {
				OnStopMoving();
			}
		} else {
			// Momentum falls by one world unit per second of frame time. A delta of 0.3 drops
			// below 0.01 after about 0.29 seconds, and the easing branch then takes over.
			if (translation < 0) {
				translation += Time.deltaTime;
			} else if (translation > 0) {
				translation -= Time.deltaTime;
			}
			
			// Momentum stops once the first snap point is right of x 0 or the last is left of it,
			// which is past an end when the list runs left to right.
			if (snapPoints[0].transform.position.x > 0 || snapPoints[snapPoints.Count - 1].transform.position.x < 0) {
				translation = 0;
			}
			
			ScrollTransform.Translate(Vector2.right * translation);
		}
	}

	public virtual void OnStopMoving() {}
	
	public virtual void OnStartMoving() {
		mode = HorizontalScroll<T>.ScrollMode.Scroll;   
	} 

	public virtual void CheckCurrentSnapPoint() {}
	
	#endregion
	
	#region Public methods
	/// <summary>
	/// The old and new touch points start equal, so the first drag frame moves nothing.
	/// </summary>
	void OnMouseDown() {
		MenuEvents.IsHorizontalScrolling = true;
		Vector2 screenPosition = Input.mousePosition;
		MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(screenPosition);
		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		
		closestSnapPoint = null;
	}

	void OnMouseUp() {
		MenuEvents.IsHorizontalScrolling = false;
		closestSnapPoint = null;
	}

	public virtual void SetSnapPoint(ShopItem item) {}
	#endregion
	
	#region Helper methods
	
	/// <summary>
	/// Picks the snap point nearest (centerX, 0) by 2D distance, so y offsets also count. On a tie
	/// the earlier item wins, and the winner is also passed to GetCurrentObject.
	/// </summary>
	protected virtual GameObject GetClosestSnapPoint() {
		GameObject closest = null;
		float distance = float.PositiveInfinity;
		
		foreach (GameObject item in snapPoints)
		{
			float d = Vector2.Distance(item.transform.position, new Vector2(centerX, 0));
			if (d < distance)
			{
				distance = d;
				closest = item;
			}
		}

		GetCurrentObject(closest);
		
		return closest;
	}

	public virtual void GetCurrentObject(GameObject snapPoint) {}
	#endregion
}
