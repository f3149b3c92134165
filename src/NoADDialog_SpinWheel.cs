/*
 * Hides this dialog when its close button handler is called.
 */
using UnityEngine;

public class NoADDialog_SpinWheel : MonoBehaviour {

	public void OnCloseButtonClicked(){
		gameObject.SetActive(false);
	}
}
