/*
 * Plays the flipper click whenever a collider stops touching this one.
 */
using UnityEngine;

public class flipperTrigger : MonoBehaviour
{
    void OnCollisionExit2D(Collision2D coll) {
       SpinWheelEvent.instance.playSingleFlipperSound();
    }
}
