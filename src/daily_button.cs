/*
 * Gives button presses feedback by squashing the button 0.05 vertically on mouse down, then plays
 * a click and restores uniform scale on release.
 */
using UnityEngine;

public class daily_button : MonoBehaviour {

    public float mouseDownScale;
    private DailySoundManager soundManager;
	void Start () {
    }
	
	void OnMouseDown () {
        transform.localScale = new Vector3(mouseDownScale, mouseDownScale - 0.05f, 1);
	}

    void OnMouseUp () {
        DailySoundManager.instance.PlayButtonClick();
        // z is also set to mouseDownScale here, not 1.
        transform.localScale = new Vector3(mouseDownScale, mouseDownScale, mouseDownScale);
    }

}
