/*
 * Plays a hit particle where the head first touches an object whose name contains "New Terrain",
 * then ignores such hits for one second until ResetGroudHit clears stillTouching.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HeadCollision : MonoBehaviour {
    public bool stillTouching;
    public GameObject hitParticle;

    // Use this for initialization
    void Start() {
        // Puts the particle's renderer on the "FrontOfStuff" sorting layer.
        hitParticle.GetComponent<ParticleSystem>().renderer.sortingLayerName = "FrontOfStuff";
    }


    void Update() {
    }

    public void GetCarController(AiCarController cController) {
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.name.Contains("New Terrain"))
            if (!stillTouching) {
                stillTouching = true;
                ContactPoint2D[] points = coll.contacts;

                hitParticle.transform.position = points[0].point;
                hitParticle.GetComponent<ParticleSystem>().Play();
                Invoke("ResetGroudHit", 1f);
            }
        if (coll.gameObject.name.Contains("Frame")) {
        }
    }

    void ResetGroudHit() {
        stillTouching = false;
    }
}
