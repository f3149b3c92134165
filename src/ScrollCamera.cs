using UnityEngine;

/// <summary>
/// A second camera that draws a scroll list. SetDrawCollider limits its view to the part of the
/// screen the drag area covers in the main camera, so the list shows only inside that area.
/// </summary>
public class ScrollCamera : MonoBehaviour {

	public void SetDrawCollider (BoxCollider2D drawCollider) {
		Bounds bounds = drawCollider.bounds;
		Vector3 min = Camera.main.WorldToViewportPoint(bounds.min);
		Vector3 max = Camera.main.WorldToViewportPoint(bounds.max);
		camera.rect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}

	/// <summary>
	/// As above, and places the camera at offset.
	/// </summary>
	public void SetDrawCollider (BoxCollider2D drawCollider, Vector3 offset) {
		SetDrawCollider(drawCollider);
		transform.position = offset;
	}
}
