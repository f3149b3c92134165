/*
 * Pulses the scale between the start scale and the start scale minus MinSize. It shrinks until x
 * is within 0.01 of MinSize, then grows back until x is within 0.01 of MaxSize. A child text sits
 * at sortingOrder 1 until clicked.
 */
using UnityEngine;

public class Hilight : MonoBehaviour {
	private Vector2 startSize;
	private Vector2 endSize;
	
	private bool shrinking = true;
	
	public float MinSize;
	public float MaxSize;
	
	Vector2 velocity;
	Vector2 velocity2;
	
	private TextMesh textItem;

	void Start () {
		startSize = transform.localScale;
		// The shrink target is offset from the start scale, while the switch tests compare x with
		// MinSize and MaxSize directly. For example, a start of 1 with MinSize 0.5 gives a target
		// of 0.5 and a turn at x ≤ 0.51.
		endSize = startSize + new Vector2(-MinSize, -MinSize);
		textItem = transform.GetComponentInChildren<TextMesh>();
		if (textItem != null) {
			textItem.renderer.sortingOrder = 1;
		}
	}
	
	void Update () {
		if (shrinking) {
			transform.localScale = Vector2.SmoothDamp(transform.localScale, endSize, ref velocity, 0.2f);
			
			if (transform.localScale.x <= MinSize + 0.01) {
				shrinking = false;
			}
		} else {
			transform.localScale = Vector2.SmoothDamp(transform.localScale, startSize, ref velocity2, .2f);
			
			if (transform.localScale.x >= MaxSize - 0.01) {
				shrinking = true;
			}		
		}
	}
	
	void OnMouseUp () {
		if (textItem != null) {
			textItem.renderer.sortingOrder = 0;
		}
	}
}
