/*
 * Feeds the shared AiCarInfo airborne flags from the car body. Touching terrain resets the body's
 * air timer and clears all four flags. A raycast every 0.15 s sets isBodyAir once terrain is more
 * than 1.5 units below and more than 0.05 s have passed since the last terrain contact.
 */
using UnityEngine;

public class AiCarBody : MonoBehaviour
{

    private float bodyAirTime;
    bool soundPlayed;
    
    void Start()
    {
        InvokeRepeating("RayCast", 0, 0.15f);
    }

    void Update()
    {
        bodyAirTime += Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("terrain"))
        {
            bodyAirTime = 0;
            AiCarInfo.isAir = false;
            AiCarInfo.isBodyAir = false;
            AiCarInfo.isWheeling = false;
            AiCarInfo.isRearWheeling = false;
            // Volume scales with impact speed: a relative speed of 60 gives 0.5, and Lerp clamps
            // anything from 120 up to 1.
            GameSoundManager.instance.PlayBodyHitEffect(Mathf.Lerp(0, 1f, coll.relativeVelocity.magnitude / 120f));
        }
        else
        {
            if(!soundPlayed && coll.gameObject.CompareTag("Player"))
            {
                GameSoundManager.instance.PlayMetalBoardClank();
                soundPlayed = true;
                // The clank plays once per burst of contacts. The random 0.8 to 2 s cooldown
                // restarts on each clank, so only one release is pending at a time.
                CancelInvoke("ReleaseSound");
                Invoke("ReleaseSound",  Random.Range(0.8f,2));
            }
        }
    }

    private void ReleaseSound(){
        soundPlayed = false;
    }
    
    private void RayCast()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up * -1f);
        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("terrain"))
            {
                float groundDistance = Vector2.Distance(hit.point, transform.position);
                if (groundDistance > 1.5f && bodyAirTime > 0.05f)
                {
                    AiCarInfo.isBodyAir = true;

                }
            }
        }
    }
}
