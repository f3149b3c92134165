/*
 * Plays a level-up burst. Play shows the sprite and starts the star particles. While playing and
 * the player is not dead, Update grows the scale by 0.9 per second on each axis. Stop hides the
 * sprite, and Restart returns the scale to its start and stops the particles.
 */
using UnityEngine;

public class LevelUpEffect : MonoBehaviour {
	Transform myTransform;
	
	bool isPlaying;

	Vector3 startSize;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		// The scale is captured in Start, so Restart always goes back to the size the object had
		// then.
		startSize = myTransform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (isPlaying && !GameManager.IsDead) {
			myTransform.localScale += new Vector3(.9f, .9f, .9f) * Time.deltaTime;
		}
	}
	
	public void Restart() {
		myTransform.localScale = startSize;
		transform.FindChild("Star Particle").particleSystem.Stop();
	}
	
	public void Play() {
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		transform.FindChild("Star Particle").particleSystem.Play();
		isPlaying = true;
	}
	
	public void Stop () {
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		isPlaying = false;
		Restart();
	}
}
