/*
 * Reacts to the AI head touching an object tagged terrain. On first contact it plays a particle at
 * the contact point, passes a 0–1 hit strength to AiDude and kicks AiCar.instance upward. After
 * 0.5 seconds ResetGroundHit clears stillTouching so another hit can register.
 */
using UnityEngine;



public class AiHead : MonoBehaviour
{

    public AiDude dude;

    public GameObject hitParticle;



    void Update()
    {
    }



    bool stillTouching = false;



    void OnCollisionStay2D(Collision2D coll)

    {

        if (!stillTouching)

            if (coll.gameObject.CompareTag("terrain"))

            {

                stillTouching = true;



                ContactPoint2D[] contacts = coll.contacts;



                hitParticle.transform.position = contacts[0].point;

                hitParticle.GetComponent<ParticleSystem>().Play();

                float relative = coll.relativeVelocity.magnitude;



                // Relative speed is divided by 20 and Lerp clamps the result to 0–1: a speed of 10
                // gives 0.5, and 30 gives 1.
                float hit = Mathf.Lerp(0, 1, Mathf.Abs(relative / 20));



                dude.TakeHit(hit);

                // The impulse is gravityScale × mass × 9 minus four times the vertical velocity.
                // Falling at -5 adds 20 more.
                float y = AiCar.instance.rigidbody2D.gravityScale * AiCar.instance.rigidbody2D.mass*9 + -AiCar.instance.transform.rigidbody2D.velocity.y * 4;

                AiCar.instance.rigidbody2D.AddForce(Vector2.up * y, ForceMode2D.Impulse);



                Invoke("ResetGroundHit", 0.5f);

            }



    }



    void Fatality()

    {

        dude.Die(Enums.DeathType.Explode);

    }



    void ResetGroundHit()

    {

        stillTouching = false;

    }

}
