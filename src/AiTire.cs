/*
 * Each AI tire uses its tag to decide whether it is the front or the rear and keeps the shared
 * AiCarInfo air flags current. A landing on terrain clears the flags at once, while a downward
 * raycast every 0.2 seconds sets them when the ground is more than one unit below. The air timers
 * are static, so every tire instance adds to them and shares their resets.
 */
using UnityEngine;

public class AiTire : MonoBehaviour
{
    /// <summary>
    /// Every AiTire's Update adds to this timer, so with two tires it grows at twice real time.
    /// Only the matching tire's landing resets it.
    /// </summary>
    private static float rearAirTime;

    private static float frontAirTime;

    private string currentTire;

    private bool inAir;

    // Use this for initialization
    void Start()
    {
        this.currentTire = this.tag;

        this.InvokeRepeating("RayCast", 0f, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        rearAirTime += Time.deltaTime;
        frontAirTime += Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("terrain"))
        {
            // Terrain contact by either tire clears the whole-car isAir flag.
            AiCarInfo.isAir = false;

            switch (this.currentTire)
            {
                case "front_tire_ai":
                    frontAirTime = 0f;

                    AiCarInfo.isWheeling = false;
                    AiCarInfo.isFrontAir = false;
                    break;
                case "rear_tire_ai":
                    rearAirTime = 0f;

                    AiCarInfo.isRearWheeling = false;
                    AiCarInfo.isRearAir = false;
                    break;
            }
        }
    }

    void RayCast()
    {
        RaycastHit2D raycastHit2D = Physics2D.Raycast(this.transform.position, -Vector2.up);

        if (raycastHit2D.collider != null)
        {
            float distance = Vector2.Distance(raycastHit2D.point, this.transform.position);

            switch (this.currentTire)
            {
                case "front_tire_ai":
                    // Requiring some time since the last landing stops a tire that has just
                    // touched down from being flagged airborne.
                    if (distance > 1f && frontAirTime > 0.01f)
                    {
                        AiCarInfo.isFrontAir = true;
                    }
                    break;
                case "rear_tire_ai":
                    if (distance > 1f && rearAirTime > 0.01f)
                    {
                        AiCarInfo.isRearAir = true;
                    }
                    break;
            }

            // Wheelie flags are derived from the two air flags. Each is cleared when the matching
            // tire lands.
            if (AiCarInfo.isFrontAir && !AiCarInfo.isRearAir)
            {
                AiCarInfo.isWheeling = true;
            }
            else if (!AiCarInfo.isFrontAir && AiCarInfo.isRearAir)
            {
                AiCarInfo.isRearWheeling = true;
            }

            return;
        }
    }
    
}
