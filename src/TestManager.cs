using UnityEngine;

public class TestManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		Translatable.Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
