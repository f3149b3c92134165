/*
 * Finishes the level once when any part of the living player's vehicle (either tire, the head or
 * the body) enters this trigger; the visited flag blocks further calls.
 */
using UnityEngine;

public class Bosspoint : MonoBehaviour {

    private bool isRunning;
    private bool runDialog;

    public bool visited { get; set; }

    // Use this for initialization
    void Start() {

    }

    void OnTriggerEnter2D(Collider2D other) {
        if (GameManager.IsDead == false) {
            if (visited == false) {
                if (other.CompareTag("front_tire") || other.CompareTag("rear_tire") || other.CompareTag("Head") || other.CompareTag("Body")) {
                    visited = true;
                    GameEvents.instance.FinishLevel(transform);
                }
            }
        }
    }
}
