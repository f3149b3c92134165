using UnityEngine;

/// <summary>
/// Brightens the material colour from black to white after Delay seconds, at Speed units per
/// second.
/// </summary>
public class FadeIn : MonoBehaviour {
	public bool IsFading = false;
	public float Delay = 0;
	public float Speed = 1;
	float brightness = 0;
	void Awake() {
		gameObject.renderer.material.SetColor("_Color", Color.black);
	}

	// Update is called once per frame
	void Update () {
		Delay -= Time.deltaTime;
		if (Delay < 0) {
			// brightness may overshoot 1 on the last step, so the else branch clamps the colour to pure
			// white.
			if (brightness < 1) {
				gameObject.renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
				brightness += Speed * Time.deltaTime;
			} else {
				gameObject.renderer.material.SetColor("_Color", new Color(1, 1, 1));
			}
		}
	}
}
