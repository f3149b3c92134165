/*
 * Spins the object about its z axis at rotating_speed degrees per second; inside FixedUpdate,
 * Time.deltaTime returns the fixed step, so 90 gives a quarter turn per second.
 */
using UnityEngine;

public class rotate_diamonds : MonoBehaviour {

    private Transform target;
    public float rotating_speed;

	void Start () {
        target = transform;
	}

    void FixedUpdate () {
        target.Rotate(Vector3.forward * Time.deltaTime * rotating_speed);
    }
	
}
