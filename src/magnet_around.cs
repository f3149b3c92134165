/*
 * Each frame, orbits this object around target's position on the z axis by Speed degrees.
 */
using UnityEngine;

public class magnet_around : MonoBehaviour
{
	public Transform target;	
	private Vector3 axis = new Vector3(0,0,1);
	[Range(1f, 20f)] 
	public float Speed = 2;			
	
	void Update()
	{
		transform.RotateAround(target.position, axis, Speed);
	}
}
