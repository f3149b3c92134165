using UnityEngine;

/// <summary>
/// Pops the score text: Restart enlarges it by half, and while playing it shrinks back to its
/// start size, pausing while the player is dead.
/// </summary>
public class ScoreEffect : MonoBehaviour {
	bool isPlaying;

	Vector3 startSize;

	void Awake () {
		startSize = transform.localScale;
	}

	void Update () {
		if (isPlaying && !GameManager.IsDead) {
			transform.localScale = Vector3.MoveTowards(transform.localScale, startSize, 2f * Time.deltaTime);
		}
	}

	public void Restart () {
		transform.localScale = startSize * 1.5f;
	}

	public void Play () {
		isPlaying = true;
	}

	/// <summary>
	/// Stops and returns to the start size.
	/// </summary>
	public void Stop () {
		isPlaying = false;
		transform.localScale = startSize;
	}
}
