/*
 * Runs the translation setup a tenth of a second after creation, then destroys its own game
 * object.
 */
using UnityEngine;

public class CloudHandle : MonoBehaviour {

	//The Awake invoke doesn't trigger if the object is instantiated
	//after the scene has loaded so we invoke the start manually.
	void Awake () {
		Invoke("FakeAwake",0.1f);
	}

    void FakeAwake() {
        Translatable.Init();
        Destroy(this.gameObject);
    }
}
