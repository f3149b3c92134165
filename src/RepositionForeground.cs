/*
 * Once at Start, multiplies the world x of this object and of each transform below it by
 * Multiplier, keeping y and z; the default 0 moves them all to x 0.
 */
using UnityEngine;

public class RepositionForeground : MonoBehaviour {

	public float Multiplier = 0;

	// Use this for initialization
	void Start () {
		Transform[] childs = gameObject.transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in childs) {
			Vector3 newPosition = new Vector3(child.position.x * Multiplier, child.position.y, child.position.z);
			child.position = newPosition;
		}
	}
}
