using UnityEngine;

/// <summary>
/// Darkens the material from white to black over about one second once IsFading is set, then
/// destroys the object.
/// </summary>
public class FadeOut : MonoBehaviour {
	public bool IsFading = false;
	float brightness = 1;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (IsFading) {
			if (brightness > 0) {
				gameObject.renderer.material.SetColor("_Color", new Color(brightness,brightness,brightness));
				
				brightness -= Time.deltaTime;
			} else {
				Destroy(gameObject);
			}
		}
	}
}
