using UnityEngine;

/// <summary>
/// Slides the object down out of view once IsSliding is set.
/// </summary>
public class SlideOut : MonoBehaviour {
	public bool IsSliding = false;
	Vector3 hidePosition;
	Vector3 velocity;

	void Start () {
		hidePosition = transform.localPosition + Vector3.down * 10f;
	}

	void Update () {
		if (IsSliding) {
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition, hidePosition, ref velocity, .125f);
		}
	}
}
