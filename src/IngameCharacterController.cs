/*
 * Drives the character's face, body sprites and health during play. Head collisions call TakeHit,
 * which plays a sound, lowers the shared static health and shows the matching head sprite, or
 * calls Die once health drops below zero. Other callers switch the drinking, boosting and landing
 * faces, all using art from the DudeGraphics component on the same object.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class IngameCharacterController : MonoBehaviour {
    private DudeGraphics dudeGraphics;
    /// <summary>
    /// Static, so one value is shared by every instance; it also indexes dudeGraphics.heads.
    /// </summary>
    public static int health;
    private static IngameCharacterController _instance;

    /// <summary>
    /// Finds the controller on first use and caches it; the lookup runs again if the cached object
    /// has been destroyed.
    /// </summary>
    public static IngameCharacterController instance
    {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<IngameCharacterController>();
            return _instance;
        }
    }

    public SpriteRenderer Mouth;
    public SpriteRenderer Face;
    public SpriteRenderer Body;
    public GameObject RedBullCan;
    private bool wearingHelmet;
    private bool isDrinking;

    // Use this for initialization
    void Start() {
        dudeGraphics = GetComponent<DudeGraphics>();
        if (GameInfo.BoostEnabled)
            Body.sprite = dudeGraphics.bodies[2];
        wearingHelmet = GameInfo.HelmetEnabled;
    }

    void FixedUpdate() {
        // After half a second in the air the mouth turns happy, checked each physics step until it
        // already is.
        if (!GameManager.IsDead && CarInfo.airTime > 0.5f && Mouth.sprite != dudeGraphics.faces[3])
            HappyFace();
    }

    public void TakeHit(float force) {
		 

		 

		 

        if (GameInfo.SFXEnabled) {
	      GameSoundManager.instance.PlayHeadHitEffect(force);
        }
 

 

        // The sound plays even in the tutorial or while paused, but no damage is taken there.
        if (!GameInfo.Tutorial && !GameManager.IsPaused) {
            // A helmet absorbs exactly one hit and is then cleared.
            if (!wearingHelmet) {
                GameManager.DamageTaken = true;
                if (!GameManager.IsDead) {
                    health--;

                    // With health 1, a hit leaves 0 and shows heads[0]; the next hit makes it -1
                    // and the car explodes.
                    if (health < 0)
                        Die(Enums.DeathType.Explode);
                    else {
                        PainFace();
                        Face.sprite = dudeGraphics.heads[health];

                        StatsCounter.instance.AddTakeHit();
                    }
                }
            }
            else
                wearingHelmet = false;
        }
    }

    public void FartFace() {
        isDrinking = true;
        Body.sprite = dudeGraphics.bodies[1];
        Mouth.sprite = dudeGraphics.faces[4];
        RedBullCan.SetActive(true);
    }

    public void StopFarting() {
        RedBullCan.SetActive(false);
        isDrinking = false;
        // Remaining boost picks the boosted body, bodies[2], otherwise the plain bodies[0].
        Body.sprite = Body.sprite = GameInfo.BoostCount > 0
            ? (Body.sprite = dudeGraphics.bodies[2])
            : (Body.sprite = dudeGraphics.bodies[0]);
        DefaultFace();
    }

    public void Land() {
        if (!GameManager.IsDead && Mouth.sprite != dudeGraphics.faces[0])
            if (!isDrinking)
                DefaultFace();
    }

    public void DrinkFace() {
        if (!GameManager.IsDead) {
            Mouth.sprite = dudeGraphics.faces[4];
            Body.sprite = dudeGraphics.bodies[1];

            if (Mouth.sprite != dudeGraphics.faces[4])
                Mouth.sprite = dudeGraphics.faces[4];
        }
    }

    public void Die(Enums.DeathType deathType) {
        // The IsDead guard makes fail counting, stats and motor shutdown happen once per death.
        if (!GameManager.IsDead) {
            GameManager.FailCounter++;
            switch (deathType) {
                case Enums.DeathType.Damage:
                    DeadFace();
                    break;
                case Enums.DeathType.TimeUp:
                    DeadFace();
                    break;
                case Enums.DeathType.Explode:
                    DeadFace();
                    Car.instance.Explode();
                    break;
                case Enums.DeathType.BossLose:
                    DeadFace();
                    break;
            }
            GameManager.IsDead = true;


            StatsCounter.instance.AddDeath();
            Car.instance.DisableMotors(false);
        }
    }

    private void DeadFace() {
        // Cancels a pending reset from PainFace so the dead mouth stays.
        CancelInvoke("DefaultFace");
        Mouth.sprite = dudeGraphics.faces[2];
    }

    private void HappyFace() {
        // A drinking mouth is not replaced by the happy one.
        if (Mouth.sprite != dudeGraphics.faces[4])
            Mouth.sprite = dudeGraphics.faces[3];
    }

    private void PainFace() {
        Mouth.sprite = dudeGraphics.faces[1];
        Invoke("DefaultFace", 1f);
    }

    private void DefaultFace() {
        Mouth.sprite = dudeGraphics.faces[0];
    }
}
