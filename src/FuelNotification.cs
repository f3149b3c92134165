/*
 * Pulses the object's scale without end. It grows toward the starting scale plus 0.2 until x
 * passes 1.095, then shrinks back toward the start until x drops below 0.95. A child text is drawn
 * at sortingOrder 1 until the object is clicked, and disabling sets the scale to 0.9.
 */
using UnityEngine;

public class FuelNotification : MonoBehaviour {
	private Vector2 startSize;
	private Vector2 endSize;
	
	private bool growing = true;
	
	Vector2 velocity;
	Vector2 velocity2;
	
	private TextMesh textItem;

	void Start () {
		startSize = transform.localScale;
		endSize = startSize + new Vector2(.2f, .2f);
		textItem = transform.GetComponentInChildren<TextMesh>();
		if (textItem != null) {
			textItem.renderer.sortingOrder = 1;
		}
	}
	
	void Update () {
		if (growing) {
			transform.localScale = Vector2.SmoothDamp(transform.localScale, endSize, ref velocity, .15f);
			
			// The switch points are fixed values, not taken from startSize. With a start scale of
			// 1 the target is 1.2 and the turn comes at 1.095.
			if (transform.localScale.x > 1.095f)
			{
				growing = false;
			}
		} else {
			transform.localScale = Vector2.SmoothDamp(transform.localScale, startSize, ref velocity2, .15f);
			
			if (transform.localScale.x < .95f)
			{
				growing = true;
			}		
		}
	}
	
	void OnMouseUp () {
		if (textItem != null) {
			textItem.renderer.sortingOrder = 0;
		}
	}
	
	void OnDisable() {
		transform.localScale = new Vector3(0.9f, 0.9f, 1);
	}
}
