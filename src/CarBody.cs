/*
 * Tracks whether the car body is airborne and plays hit feedback. Touching terrain or board
 * objects resets the air timer, clears the body, whole-car and wheelie flags in CarInfo, and plays
 * a hit effect scaled by impact speed. A downward RaycastAll every 0.15 seconds sets isBodyAir
 * when such ground is more than 1.5 units below and at least 0.05 seconds have passed since the
 * last contact.
 */
using UnityEngine;

public class CarBody : MonoBehaviour
{
    private float bodyAirTime;

    public ParticleSystem HitParticle;

    // Use this for initialization
    void Start()
    {
        this.InvokeRepeating("RayCast", 0f, 0.15f);
    }

    // Update is called once per frame
    void Update()
    {
        this.bodyAirTime += Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
        {
            this.bodyAirTime = 0f;
            CarInfo.isAir = false;

            CarInfo.isBodyAir = false;

            CarInfo.isWheeling = false;
            CarInfo.isRearWheeling = false;

            // The value passed rises linearly with impact speed and saturates at 60; for example,
            // 30 gives 0.5.
            GameSoundManager.instance.PlayBodyHitEffect(Mathf.Lerp(0f, 1f, coll.relativeVelocity.magnitude / 60));
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        if (this.HitParticle != null)
        {
            if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board"))
            {
                ContactPoint2D[] contacts = coll.contacts;
              
                // The effect moves to the first contact point and plays again on every step the
                // contact lasts.
                this.HitParticle.transform.position = contacts[0].point;

                this.HitParticle.GetComponent<ParticleSystem>().Play();
            }
        }
    }

    void RayCast()
    {
        // RaycastAll returns every hit below, so terrain lying under other colliders, including
        // the car's own, is still found.
        RaycastHit2D[] hits = Physics2D.RaycastAll(this.transform.position, Vector2.up * -1);

        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];

            if (hit.collider != null)
            {
                if (hit.collider.CompareTag("terrain") || hit.collider.CompareTag("board"))
                {
                    float distance = Vector2.Distance(hit.point, this.transform.position);

                    if (distance > 1.5f && bodyAirTime > 0.05f)
                    {
                        CarInfo.isBodyAir = true;
                    }
                }
            }
        }
    }
}
