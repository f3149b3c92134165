/*
 * Counts sacks whose middle collider is inside this trigger and pushes each new count to the game
 * UI. Each Sacks component's inSackCountingArea flag records whether that sack is counted, so
 * enter and exit change the total at most once per sack until the opposite event.
 */
using UnityEngine;

public class SackCounter : MonoBehaviour {

    private static SackCounter _instance;
    public static SackCounter instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SackCounter>();
            }
            return _instance;
        }
    }

    private int _sackCount;
    public int SackCount {
        get { return _sackCount; }
        set {
            _sackCount = value;
            // Every assignment, including the increments and decrements below, refreshes the UI
            // counter.
            UIManagerGame.instance.SetSackCount(_sackCount);
        }
    }

    private void OnTriggerEnter2D(Collider2D collider) {
        if(collider.name == "Middlesack" && (!collider.transform.GetComponent<Sacks>().inSackCountingArea)) {
            SackCount++;
            collider.transform.GetComponent<Sacks>().inSackCountingArea = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider) {
        if (collider.name == "Middlesack" && collider.transform.GetComponent<Sacks>().inSackCountingArea) {
            SackCount--;
            collider.transform.GetComponent<Sacks>().inSackCountingArea = false;
        }
    }

}
