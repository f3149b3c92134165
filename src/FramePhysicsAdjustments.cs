/*
 * Can move the 2D rigidbody's centre of mass to a marker transform at start. While the
 * AiCarController found is debugging, it reapplies that position every frame.
 */
using UnityEngine;

public class FramePhysicsAdjustments : MonoBehaviour {
	
	public bool enableCenterOfMass = false;
	
	public AiCarController carController;
	
	public Transform centerOfMass;
	
	void Start () 
	{
		if(enableCenterOfMass)
		{
			rigidbody2D.centerOfMass = centerOfMass.localPosition;
		}
		
		if(FindObjectOfType<AiCarController>().debugging)
		{
			carController = 	FindObjectOfType<AiCarController>();
		}
		Debug.Log(rigidbody2D.centerOfMass);
	}
	
	void Update () 
	{
		if(carController != null &&  carController.debugging)
		{
			rigidbody2D.centerOfMass = centerOfMass.localPosition;
		}
		
	}
}
