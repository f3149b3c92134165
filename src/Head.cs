/*
 * Handles the character's head striking terrain or boards. It plays a hit particle, bounces the
 * car upward, and passes damage to IngameCharacterController unless PandaCarTakeHit or
 * F1Invincible absorbs the hit. A helmet takes the first damaging hit and then falls away,
 * swapping character-specific child objects. Start shows the helmet and magnet according to
 * GameInfo, and EnableMagnetByCar grants a timed magnet.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Head : MonoBehaviour {
    public IngameCharacterController ingameCharacterController;
    public GameObject hitParticle;
    public GameObject HelmetHolder;
    public GameObject Magnet;
    private bool stillTouching;
    private bool wearingHelmet;
    private GameObject ExtraObject, head_sprite;
    bool IsDude2, IsDude3;

    // Use this for initialization
    void Start() {

        wearingHelmet = GameInfo.HelmetEnabled;
        IsDude2 = GameInfo.CurrentCharacter.ID == Enums.Character.Dude2;
        IsDude3 = GameInfo.CurrentCharacter.ID == Enums.Character.Dude3;
        // For Dude3 the helmet look shows child 0 and hides the plain head at child 1; Dude2 shows
        // child 0 only when no helmet is worn.
        if (wearingHelmet) {
            HelmetHolder.SetActive(true);
            if (IsDude3) {
                ExtraObject = transform.GetChild(0).gameObject;
                head_sprite = transform.GetChild(1).gameObject;
                ExtraObject.SetActive(true);
                head_sprite.SetActive(false);
            }

        }
        else if (IsDude2) {
            ExtraObject = transform.GetChild(0).gameObject;
            ExtraObject.SetActive(true);
        }

        Magnet.SetActive(GameInfo.MagnetEnabled);
    }
    void OnCollisionStay2D(Collision2D coll) {
        if (!GameManager.IsPaused && GameManager.IsRunning) {
            // stillTouching turns the repeated stay callback into a single hit; ResetGroundHit
            // clears it after the delay set below, so contact during that time is ignored.
            if (!stillTouching) {
                if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("board")) {
                    // Landing on the head while airborne during scoring fails the score, unless a
                    // helmet is on.
                    if (CarInfo.isAir && StatsCounter.Scoring && !wearingHelmet)
                        StatsCounter.instance.FailScore();
                    CarInfo.isAir = false;
                    stillTouching = true;
                    ContactPoint2D[] points = coll.contacts;

                    hitParticle.transform.position = points[0].point;
                    hitParticle.GetComponent<ParticleSystem>().Play();
                    float velocity = coll.relativeVelocity.magnitude;
                    // Lerp clamps its factor to 0..1, so relative speed 10 gives 0.5 and anything
                    // from 20 up gives 1.
                    float percentage = Mathf.Lerp(0f, 1f, Mathf.Abs(velocity / 20f));

                    // The flag is consumed here: one hit swaps the motor sprite to MotorSprites[7]
                    // and bounces without damage.
                    if (GameEvents.instance.PandaCarTakeHit) {
                        GameEvents.instance.PandaCarTakeHit = false;
                        Car.instance.transform.FindChild("Car Parts/Motor").GetComponent<SpriteRenderer>().sprite =
                            GameObject.Find("Car Deliverer").transform.GetChild(0).GetComponent<UpgradeGraphics>().
                                MotorSprites[7];
                        Car.instance.rigidbody2D.AddForce((Vector2.up) * GameInfo.CurrentVehicle.BounceForce, ForceMode2D.Impulse);
                        Invoke("ResetGroundHit", 0.6f);
                    }
                    else if (GameEvents.instance.F1Invincible) {
                        Car.instance.rigidbody2D.AddForce((Vector2.up) * GameInfo.CurrentVehicle.BounceForce, ForceMode2D.Impulse);
                        Invoke("ResetGroundHit", 0.6f);
                    }
                    else {
                        // TakeHit runs before the helmet is removed; IngameCharacterController
                        // keeps its own helmet flag, so that first hit costs no health.
                        ingameCharacterController.TakeHit(percentage);
                        if (wearingHelmet) {
                            wearingHelmet = false;
                            HelmetHolder.transform.FindChild("Helmet Particles").GetComponent<ParticleSystem>().Play();
                            HelmetHolder.GetComponentInChildren<SpriteRenderer>().enabled = false;
                            GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Buy = false;
                            if (IsDude2) {
                                ExtraObject = transform.GetChild(0).gameObject;
                                ExtraObject.SetActive(true);
                            }
                            else if (IsDude3) {
                                ExtraObject = transform.GetChild(0).gameObject;
                                head_sprite = transform.GetChild(1).gameObject;
                                ExtraObject.SetActive(false);
                                head_sprite.SetActive(true);
                            }
                            // Breaking the helmet bounces 1.3 times as hard and blocks further
                            // hits 0.1 s longer than a plain hit.
                            Car.instance.rigidbody2D.AddForce((Vector2.up) * GameInfo.CurrentVehicle.BounceForce * 1.3f, ForceMode2D.Impulse);
                            Invoke("ResetGroundHit", 0.7f);
                        }
                        else {
                            Car.instance.rigidbody2D.AddForce((Vector2.up) * GameInfo.CurrentVehicle.BounceForce, ForceMode2D.Impulse);
                            Invoke("ResetGroundHit", 0.6f);
                            // Dude2's child 0, shown after a helmet loss, is hidden again on the
                            // next unprotected hit.
                            if (IsDude2 && ExtraObject.activeSelf) {
                                ExtraObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    private void ResetGroundHit() {
        stillTouching = false;
    }

    public void EnableMagnetByCar() {
        // An active magnet is left alone, so repeated calls do not extend the 15-second timer.
        if (Magnet.activeSelf)
            return;

        Magnet.SetActive(true);
        Invoke("DisableMagnet", 15);
    }

    void DisableMagnet() {
        Magnet.SetActive(false);
    }

}
