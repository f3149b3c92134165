/*
 * Finds the child TextMesh named Notification Text in Start and sets its text; calls made while it
 * is null do nothing.
 */
using UnityEngine;

public class Notification : MonoBehaviour {

	public TextMesh notificationText;
	
	// Use this for initialization
	void Start () {
		notificationText = transform.FindChild("Notification Text").GetComponent<TextMesh>();
	}

	public void SetText(string text){

		if (notificationText != null){
			notificationText.text = text;
		}
	}
}
