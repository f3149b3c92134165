/*
 * Turns the player car's motion into trick scores and lifetime Stats while GameManager reports the
 * run active. Update adds play time, counts flips from accumulated rotation, and steps up an air
 * score while CarInfo says the car is airborne and moving; either raises the static Scoring flag,
 * which CheckSuccession later settles into experience. A once-per-second invoke adds distance, and
 * OnDisable writes Stats back to PlayerProgression.
 */
using UnityEngine;
using UnityEngine.UI;


public class StatsCounter : MonoBehaviour
{
    /// <summary>
    /// Finds the first StatsCounter in the scene on first use and caches it; while none exists it
    /// returns null and searches again on each access.
    /// </summary>
    public static StatsCounter instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<StatsCounter>();
            }
            return _instance;
        }
    }
    private const int SPIN_SCORE = 500;
    private static StatsCounter _instance;
    private bool airTimerEnabled;
    private bool jumpFailed;
    private float startAngle;
    private float angleCounter;
    private float startTime;
    private float flipCounter;
    private float startPosition;
    private float lastPosition;
    private int airScore;
    private int spinScore;
    private int wheelieScore;
    private Vector2 lastForward;
    private Transform myTransform;
    private Enums.Direction torqueDirection;
    private TextMesh levelText;
    private float airMultiplier = 1;
    private float spin;
    private float checkInterval;
    private float airTime;
    private Stats stats;
    public static bool Scoring;

    private void Start()
    {
        stats = PlayerProgression.Stats;
        myTransform = transform;
        startPosition = myTransform.position.x;
        lastPosition = startPosition;
        lastForward = myTransform.right;
        InvokeRepeating("UpdateAchievementsInvoke", 0f, 1f);
    }

    private void Update()
    {
        if (GameManager.IsRunning)
        {
            stats.OverallGametime += Time.deltaTime;
            // Counts only continuous ground time, since any airborne frame zeroes it; settlement
            // below waits for over 0.5 s of it.
            if (!CarInfo.isAir)
            {
                checkInterval += Time.deltaTime;
            }
            else
            {
                checkInterval = 0f;
            }
            Vector2 forward = myTransform.right;
            // Vector3.Angle is unsigned, 0 to 180; the cross product's z adds the sign, negative
            // when turning counterclockwise from lastForward. lastForward moves only past 0.01
            // degrees, so slow turns still accumulate.
            float angle = Vector3.Angle(forward, lastForward);
            if (angle > 0.01f)
            {
                if (Vector3.Cross(forward, lastForward).z < 0f)
                {
                    angle = 0f - angle;
                }
                spin += angle;
                lastForward = forward;
            }
            // A flip counts once the summed rotation passes 270 degrees: positive is a front flip,
            // negative a back flip, reported to the radar as 0 or 1 on endless levels.
            if (Mathf.Abs(spin) > 270)
            {
                if (spin > 0)
                {
                    stats.FrontFlips++;
                    if (GameInfo.EndlessLevel)
                    {
                        RadarScript.instance.PlayerTricks(0);
                    }
                }else
                {
                    stats.BackFlips++;
                    if (GameInfo.EndlessLevel)
                    {
                        RadarScript.instance.PlayerTricks(1);
                    }
                }

                if (GameEvents.whenFlip != null)
                {
                    GameEvents.FlipCount++;
                    GameEvents.whenFlip();   
                }           
                spinScore += SPIN_SCORE;
                GameEvents.instance.SpinScoreTrigger(true);
                GameEvents.instance.SpinScoreTrigger(spinScore);
                // Restarting 90 degrees against the flip's direction means the next flip the same
                // way needs 360 more degrees, for example from -90 to past 270.
                spin = spin > 0 ? -90f : 90f;
                Scoring = true;
            }
            if (!airTimerEnabled)
            {
                // An air run starts only after more than 0.75 s of air by CarInfo's timer, in a
                // running, unpaused, living game with speed above 1.
                if (CarInfo.isAir == true && CarInfo.airTime > 0.75f && GameManager.IsRunning == true && GameManager.IsPaused == false && GameManager.IsDead == false)
                {
                    if (Car.instance.transform.rigidbody2D.velocity.magnitude > 1f)
                    {
                        Scoring = true;
                        airTimerEnabled = true;
                        startTime = CarInfo.airTime;
                        GameEvents.instance.AirScoreTrigger(true);
                        airScore = (int)(100f * airMultiplier);
                        GameEvents.instance.AirScoreTrigger(airScore);
                        airMultiplier++;
                    }
                }
            }
            else
            {
                if (CarInfo.isAir == true && Car.instance.transform.rigidbody2D.velocity.magnitude > 1f)
                {
                    airTime += Time.deltaTime;
                    // Each further 0.5 s of air adds a step: 100 at the start, then 200, 300 and
                    // so on; past a multiplier of 30 the score stays at 3000 while steps are still
                    // reported.
                    if (CarInfo.airTime > (startTime + 0.5f))
                    {
                        if (airMultiplier <= 30)
                        {
                            airScore = (int)(100 * airMultiplier);
                        }
                        GameEvents.instance.AirScoreTrigger(airScore);
                        startTime = CarInfo.airTime;
                        airMultiplier++;
                    }
                }
                else
                {
                    // Landing or slowing to 1 or less ends the run, dropping any partial rotation
                    // and resetting the multiplier; the pending score is left for CheckSuccession.
                    airTimerEnabled = false;
                    spin = 0f;
                    startTime = 0f;
                    airMultiplier = 1;
                }
            }
            if (Scoring)
            {
                if (checkInterval > 0.5f || Car.instance.transform.rigidbody2D.velocity.magnitude <= 1f)
                {
                    CheckSuccession();
                }
            }
        }
    }

    public void AddDeath()
    {
        stats.Deaths++;
    }

    public void AddTakeHit()
    {
        stats.TakeHit++;
    }

    public void AddBoost()
    {
        stats.BoostUsed++;
    }

    public void AddLevelStar()
    {
        stats.LevelStar++;
    }

    public void AddCharacter()
    {
        stats.CharacterCount++;
    }

    public void AddCharge()
    {
        stats.ChargeCount++;
    }

    public void AddMaxLevel()
    {
        stats.MaxLevelCount++;
    }

    public void AddLevelComplete()
    {
        stats.LevelComplete++;
    }

    public void AddThreeStar()
    {
        stats.ThreeStar++;
    }

    public void FailScore()
    {
    }

    /// <summary>
    /// Unless jumpFailed is set, adds the run's air time to Stats and converts the air, spin and
    /// wheelie scores into experience; both displays are hidden and ResetScore runs either way.
    /// </summary>
    private void CheckSuccession()
    {
        if (!jumpFailed)
        {
            stats.AirTime += airTime;
            GameManager.UpdateExperience(airScore + spinScore + wheelieScore);
            GameManager.UpdateAchievements(stats);
            GameEvents.instance.AirScoreTrigger(false);
            GameEvents.instance.SpinScoreTrigger(false);
            GameEvents.instance.ScoreSuccesfull();
        }
        else
        {
            GameEvents.instance.AirScoreTrigger(false);
            GameEvents.instance.SpinScoreTrigger(false);
        }
        ResetScore();
    }

    private void UpdateAchievementsInvoke()
    {
        // Only horizontal movement since the last call counts, divided by 50: moving 100 units
        // along x adds 2 to MetersTravelled.
        stats.MetersTravelled += Mathf.Abs((lastPosition - myTransform.position.x) / 50f);
        GameManager.UpdateAchievements(stats);
        lastPosition = myTransform.position.x;
    }

    private void ResetScore()
    {
        airScore = 0;
        airTime = 0f;
        spinScore = 0;
        wheelieScore = 0;
        checkInterval = 0f;
        Scoring = false;
        jumpFailed = false;
    }

    /// <summary>
    /// Clears the Buy flag of enabled magnet and balloon items, and of extra time outside boss
    /// battles, then adds distance from a positive start position and stores Stats in
    /// PlayerProgression.
    /// </summary>
    private void OnDisable()
    {
        if (GameInfo.MagnetEnabled)
        {
            GameInfo.GetFreakItem(Enums.FreakItem.Magnet).Buy = false;
        }
        if (GameInfo.BallonEnabled)
        {
            GameInfo.GetFreakItem(Enums.FreakItem.ballon).Buy = false;
        }
        if (GameInfo.ExtraTimeEnabled && !GameInfo.BossBattle)
        {
            GameInfo.GetFreakItem(Enums.FreakItem.ExtraTime).Buy = false;
        }
        if (startPosition > 0f)
        {
            stats.MetersTravelled += GameManager.CalculateDistance(startPosition, myTransform.position.x);
        }
        PlayerProgression.Stats = stats;
    }
}
