using UnityEngine;

public class TestBrainStart : MonoBehaviour {


	// Use this for initialization
	void Start () {
		Invoke ("StartBrain", 2.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void StartBrain()
	{
		rigidbody2D.isKinematic = false;
	}
}
