/*
 * Starts one tutorial prompt the first time a tire, the body or the head enters this trigger,
 * picking the prompt from Arrows and handing it to the tutorial manager, sometimes as a coroutine
 * run on this object.
 */
using UnityEngine;

public class TutorialTrigger : TerrainObject
{
    public Enums.TutorialArrows Arrows;

    /// <summary>
    /// Set on the first matching contact and never cleared here, so each trigger fires at most
    /// once.
    /// </summary>
    private bool trigged;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!trigged)
        {
            if (other.CompareTag("front_tire") || other.CompareTag("rear_tire") || other.CompareTag("Body") || other.CompareTag("Head"))
            {
                trigged = true;
                // An Arrows value with no case below still sets trigged, so the trigger is used up
                // with no effect.
                switch (Arrows)
                {
                    case Enums.TutorialArrows.ShowBrake:
                        StartCoroutine(TutorialManager.instance.SlideBrakePedalCoroutine());
                        break;
                    case Enums.TutorialArrows.BrakeSpin:
                        TutorialManager.instance.ShowBrakeSpin();
                        break;
                    case Enums.TutorialArrows.GasSpin:
                        TutorialManager.instance.ShowGasSpin();
                        break;
                    case Enums.TutorialArrows.ShowBoost:
                        StartCoroutine(TutorialManager.instance.SlideBoostPedalCoroutine());
                        break;
                    case Enums.TutorialArrows.CoinTrigger:
                        TutorialManager.instance.NormalTime();
                        break;
                    case Enums.TutorialArrows.ShowSpring:
                        StartCoroutine(TutorialManager.instance.SlideSpringCoroutine());
                        break;
                }
            }
        }
    }

    private void Reset()
    {
    }
}
