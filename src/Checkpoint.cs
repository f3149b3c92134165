/*
 * Marks a checkpoint trigger that, on first contact by a tire, the head or the body of a living
 * player, ends either the level or the tutorial depending on GameInfo.Tutorial.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

    private static Checkpoint _instance;
    public int checkPointId;
    public Sprite activatedCheckpointSprite;
    public bool activated;
    public SpriteRenderer GreenSignal;
    public SpriteRenderer RedSignal;

    /// <summary>
    /// Found lazily with FindObjectOfType and cached; with several checkpoints in the scene it
    /// returns whichever one Unity finds first.
    /// </summary>
    public static Checkpoint instance {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<Checkpoint>();

            return _instance;
        }
    }

    public bool visited { get; set; }

    private CheckpointIndicator Indicator;


	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other) {
        if (GameManager.IsDead == false) {
            if (visited == false) {
                if (other.CompareTag("front_tire") || other.CompareTag("rear_tire") || other.CompareTag("Body") || other.CompareTag("Head")) {
                    // Set before the event fires, so repeated contacts from other vehicle parts
                    // cannot trigger it twice.
                    visited = true;
                    if (!GameInfo.Tutorial) {
                        GameEvents.instance.FinishLevel(transform);
                    } else {
                        GameEvents.instance.FinishTutorial();
                    }
                    
                }
            }
        }
    }
	
}
