/*
 * Blinks the object's renderer, showing it for 0.8 seconds and hiding it for 0.4 seconds in a
 * repeating cycle. The timer counts down with deltaTime, and each expiry flips visibility and
 * reloads the timer.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

	private float timer = 0.8f;
	private bool isVisible = true;
	private Vector3 newSize;
	// Use this for initialization
	void Start () {
		newSize = gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (isVisible && timer < 0) {
			isVisible = false;
			timer = 0.4f;		
			this.gameObject.renderer.enabled = isVisible;
			newSize.x = newSize.x + 0.1f;
			newSize.y = newSize.y + 0.1f;
		}
		if (!isVisible && timer < 0) {
			isVisible = true;
			timer = 0.8f;
			this.gameObject.renderer.enabled = isVisible;	
		}

	}
}
