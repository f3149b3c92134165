using UnityEngine;

/// <summary>
/// Pushes the object to a fixed local Z while Set(true) is active and restores it on Set(false) or
/// disable.
/// </summary>
public class FrontMostHack : MonoBehaviour {
	public float ZValue;
	private Vector3 startPosition = Vector3.zero;
	void OnDisable() {
		// Before the first Set there is no start position to restore.
		if (startPosition != Vector3.zero)
			transform.localPosition = startPosition;
	}
	
	public void Set(bool value) {
		// The start position is captured lazily on first Set; an object genuinely placed at the
		// origin is re-captured on every call.
		if (startPosition == Vector3.zero) {
			startPosition = transform.localPosition;
		}
		if (value) {
			transform.localPosition = new Vector3(startPosition.x, startPosition.y, ZValue) ;
		} else {
			transform.localPosition = startPosition;
		}
	}
}
