/*
 * The first time a tire, body or head collider enters it, starts a coroutine chosen by ScaleMode:
 * GameManager.TimeSlower(Timer, 2) for Slow, or GameManager.TimeFastener(1) for Normal.
 */
using UnityEngine;

public class TimeTrigger : TerrainObject {

    public Enums.TimeScale ScaleMode;
    public float Timer;
    private bool triggered = false;



    void OnTriggerEnter2D(Collider2D other)
    {
        // triggered is never reset, so the trigger fires only once per instance.
        if(!triggered)
        {
            if(other.CompareTag("front_tire") || other.CompareTag("rear_tire") || other.CompareTag("Body") || other.CompareTag("Head"))
            {
                triggered = true;
                // Any ScaleMode other than Slow or Normal starts nothing, yet the trigger is still
                // marked as used.
                switch (ScaleMode)
                {
                    case Enums.TimeScale.Slow:
                        StartCoroutine(GameManager.TimeSlower(Timer, 2));
                        break;
                    case Enums.TimeScale.Normal:
                        StartCoroutine(GameManager.TimeFastener(1));
                        break;

                }                                
            }
        }
    }

    void Reset()
    {

    }
}
