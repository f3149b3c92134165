using UnityEngine;

/// <summary>
/// Empty behaviour with no logic; attaching it has no effect.
/// </summary>
public class FacebookShare : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
