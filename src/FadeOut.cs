using UnityEngine;

/// <summary>
/// Darkens the material from white to black over about one second once IsFading is set, then
/// destroys the object.
/// </summary>
public class FadeOut : MonoBehaviour {
	public bool IsFading = false;
	float i = 1;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (IsFading) {
			if (i > 0) {
				gameObject.renderer.material.SetColor("_Color", new Color(i,i,i));
				
				i -= Time.deltaTime;
			} else {
				Destroy(gameObject);
			}
		}
	}
}
