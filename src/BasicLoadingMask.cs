using UnityEngine;
using System.Collections;

/// <summary>
/// A mask over the screen while something loads. Callers set Timeout just after switching it on;
/// when that many seconds pass the mask hides itself. A Timeout of 0 keeps it until it is hidden.
/// </summary>
public class BasicLoadingMask : MonoBehaviour {
	public float Timeout;

	protected virtual void OnEnable () {
		StartCoroutine(Timer());
	}

	protected virtual IEnumerator Timer () {
		// Timeout is set after SetActive(true), so it is read one frame later.
		yield return null;
		if (Timeout > 0) {
			yield return new WaitForSeconds(Timeout);
			gameObject.SetActive(false);
		}
	}

	protected virtual void OnDisable () {
		StopAllCoroutines();
		Timeout = 0;
	}
}
