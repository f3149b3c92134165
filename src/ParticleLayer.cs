/*
 * Once at start, gives every particle system on this object and its active children the same
 * renderer sorting order.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour {
	// Use this for initialization
	void Start ()
    {
        ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            particle.renderer.sortingOrder = 7; //Setting this to show the particle BELOW the rope!
        }
	}
}
