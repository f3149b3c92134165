/*
 * Holds in-level state as statics and drives the level timers. Start takes the countdown from the
 * checkpoint's FastTime objective plus extra time, or leaves TimeLimit unbounded for tutorial,
 * boss and endless levels. Boss battles start paused and launch a countdown coroutine after one
 * second. Update advances the timers only while the player is running, unpaused and alive, sends
 * whole seconds to the UI and flashes the timer colour near the limit. Static helpers handle
 * experience levelling and achievement notices, and a group of bullet-time coroutines share
 * bulletTimer to ramp Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class GameManager : MonoBehaviour
{
	private static GameManager _instance;
	/// <summary>
	/// Lazily found and cached on first access, like GameInit.instance.
	/// </summary>
	public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }
    private static bool _isDead;
    /// <summary>
    /// GameManager Var
    /// </summary>
    public static bool IsPaused, IsBossChallenge, IsRunning, DynamiteRunning, DamageTaken, BossCountDown, BossFalseStart;
    /// <summary>
    /// GameManager Timer
    /// </summary>
    public static float DescendingTimer, AscendingTimer, SessionTimer, TimeLimit;
    /// <summary>
    /// UIGame Timer
    /// </summary>
    public static int UIDescendingTimer, UIAscendingTimer, FailCounter;
    /// <summary>
    /// Power Up
    /// </summary>
    public static float TokenMagnification;
    private bool starRemoved;


    /// <summary>
    /// Setting IsDead also sets IsRunning to the opposite value, so callers that want a stopped,
    /// living player must set IsRunning afterwards.
    /// </summary>
    public static bool IsDead
    {
        get { return _isDead; }
        set {
            _isDead = value;
            IsRunning = !value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // bulletTimer is static and survives scene reloads, so it is reset here before TimeSlower
        // or TimeFastener ramp from it.
        bulletTimer = 1f; // TimeSlower value, must be 1f from the start
        if (!GameInfo.Tutorial && !GameInfo.BossBattle && !GameInfo.EndlessLevel)
        {
            // First throws if the checkpoint has no FastTime objective; e.g. a requirement of 60
            // plus ExtraTime of 5 gives a 65-second limit.
            DescendingTimer = GameInfo.CurrentCheckpointData.Objectives.OfType<FastTime>().First().Requirement + GameInfo.ExtraTime;
            TimeLimit = DescendingTimer;
        }
        else
        {
            // With float.MaxValue the colour bands below are never reached, so the timer never
            // flashes.
            TimeLimit = float.MaxValue;
        }
        // The UI first shows 0, and UIDescendingTimer is then set one below the whole starting
        // seconds.
        UIDescendingTimer = (int)DescendingTimer;
        UIManagerGame.instance.UpdateTimer(0);
        UIDescendingTimer = (int)DescendingTimer -1;
        AscendingTimer = 0f;
        UIAscendingTimer = (int)AscendingTimer;
        SessionTimer = 0;
        DamageTaken = false;
        if (GameInfo.BossBattle)
        {
            IsPaused = true;
            BossCountDown = true;
            BossFalseStart = false;
            Invoke("StartCountdown", 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // All three conditions must hold, so the countdown, the boss countdown and death each
        // freeze the timers.
        if (!IsPaused && !IsDead && IsRunning)
        {
            SessionTimer += Time.deltaTime;
            DescendingTimer -= Time.deltaTime;
            AscendingTimer += Time.deltaTime;
        }
        if (!starRemoved && DescendingTimer < 0)
        {
            starRemoved = true;
        }
        // Switch between GUI timer refresh modes when < 10 seconds left.
        if (AscendingTimer >= UIAscendingTimer)
        {
            UIManagerGame.instance.UpdateTimer(UIAscendingTimer);
            UIAscendingTimer = (int)AscendingTimer;

            // Between ten and five seconds before the limit it blinks once per second, e.g. limit
            // 65 at 57.3 gives fraction .3, which shows red.
            if (AscendingTimer > TimeLimit - 10 && AscendingTimer <= TimeLimit - 5)
            {
                if (Mathf.Abs(AscendingTimer - UIAscendingTimer) > .5f)
                {
                    UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_WHITE);
                }
                else
                {
                    UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED);
                }
            }
            else if (AscendingTimer > TimeLimit - 5 && AscendingTimer <= TimeLimit)
            {
                float fraction = Mathf.Abs(AscendingTimer - UIAscendingTimer);
                if (fraction <= .25f)
                {
                    UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED);
                }
                else if (fraction > .25f && fraction <= .5f)
                {
                    UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_WHITE);
                }
                else if (fraction > .5f && fraction <= .75f)
                {
                    UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED);
                }
                else
                {
                    UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_WHITE);
                }
            }
            else if (AscendingTimer > TimeLimit)
            {
                UIManagerGame.instance.ChangeTimerColor(Constants.TEXT_RED);
            }
        }
    }

    /// <summary>
    /// Always adds to the session total; levels are 1-based, so the threshold for level L is
    /// ExpForUpgrade[L-1]. E.g. level 2, 80 exp, a threshold of 100 and value 30 give 110, which
    /// becomes level 3 with 10 exp. Only one level is gained per call, and at max level exp is
    /// pinned to the last threshold.
    /// </summary>
    public static void UpdateExperience(int value)
    {
        FreakData.Character currentCharacter = GameInfo.CurrentCharacter;
        GameEvents.instance.ExperienceCount += value;
        // Check if current level is max
        if (currentCharacter.CurrentLevel >= currentCharacter.MaxLevel)
        {
            currentCharacter.CurrentExp = currentCharacter.ExpForUpgrade[currentCharacter.MaxLevel - 1];
            return;
        }

        currentCharacter.CurrentExp += value;
        if (currentCharacter.CurrentExp >= currentCharacter.ExpForUpgrade[currentCharacter.CurrentLevel - 1])
        {
            currentCharacter.CurrentExp -= currentCharacter.ExpForUpgrade[currentCharacter.CurrentLevel - 1];
            currentCharacter.CurrentLevel++;
            if (currentCharacter.CurrentLevel >= currentCharacter.MaxLevel)
            {
                StatsCounter.instance.AddMaxLevel();
            }
            GameEvents.instance.LevelUpTrigger();
        }
    }

    public static void UpdateAchievements(Stats stats)
    {
        Achievement achievement = AchievementManager.IsCompleted(stats);
        if (achievement != null)
        {
            // The notification is shown only when IsCompleted returns an achievement.
            UIManagerGame.instance.ShowNotification();
        }

    }

    void UpdateFrontFlips()
    {

    }

    #region StartCountdown

    /// <summary>
    /// With the defaults, ToggleCountdown receives 3, then 2, 1 and 0 as scaled time crosses each
    /// step, and the game unpauses once the timer reaches zero.
    /// </summary>
    public static IEnumerator StartBossCountDown(float countdownTimer = 3f, float step = 1f)
    {
        bool soundPlayed = false;
        IsPaused = true;
        float nextCountDown = countdownTimer - step;
        int clock = (int)countdownTimer;
        GameEvents.instance.ToggleCountdown((int)countdownTimer);
        while (countdownTimer > 0)
        {
            countdownTimer -= Time.deltaTime;
            if (countdownTimer <= nextCountDown)
            {
                clock--;
                nextCountDown -= step;
                GameEvents.instance.ToggleCountdown(clock);
            }
            // In episode 4, once under 1.8 seconds, this flags a false start and plays one of two
            // sounds a single time; Range(0, 2) on ints returns 0 or 1, so each sound is equally
            // likely.
            if (countdownTimer < 1.8f && GameInfo.CurrentEpisode == 4)
            {
                BossFalseStart = true;
                if (!soundPlayed)
                {
                    if (UnityEngine.Random.Range(0, 2) > .5f)
                    {
                        GameSoundManager.instance.PlayYouSuckl();
                    }
                    else
                    {
                        GameSoundManager.instance.PlayLaceIsOn();
                    }
                    soundPlayed = true;
                }
            }
            yield return null;
        }
        IsPaused = false;
        BossCountDown = false;
    }
    #endregion

    #region BulletTimeEffect

    /// <summary>
    /// Shared by TimeSlower and TimeFastener, so a ramp continues from wherever the other one
    /// stopped.
    /// </summary>
    private static float bulletTimer = 1f;

    /// <summary>
    /// Uses unscaled time because scaled delta shrinks as the game slows; with multiplier 2, a
    /// scale of 1 reaches 0 in half a real second and is clamped at minimum.
    /// </summary>
    public static IEnumerator TimeSlower(float minimum = 0f, float multiplier = 2f)
    {
        while (bulletTimer > minimum && bulletTimer > 0f)
        {
            bulletTimer -= Time.unscaledDeltaTime * multiplier;
            if (bulletTimer > minimum)
            {
                Time.timeScale = bulletTimer;
            }
            else
            {
                Time.timeScale = minimum;
            }
            yield return null;
        }
        bulletTimer = minimum;
    }

    /// <summary>
    /// Time stays frozen until another coroutine or caller sets timeScale again.
    /// </summary>
    public static IEnumerator TimeStop()
    {
        Debug.Log("TimeStop");
        Time.timeScale = 0f;
        yield return null;
    }

    public static IEnumerator SetTime(float time = .5f)
    {
        Time.timeScale = time;
        yield return null;
    }

    /// <summary>
    /// Scales the distance down by ten, e.g. a start of 5 and a current position of 105 give 10.
    /// </summary>
    public static float CalculateDistance(float startPosition, float currentPosition)
    {
        return ((currentPosition - startPosition) / 10);
    }

    /// <summary>
    /// Raises timeScale by 1 per real second, clamped at maximum, so a full stop returns to normal
    /// speed in one second.
    /// </summary>
    public static IEnumerator TimeFastener(float maximum = 1f)
    {
        while (bulletTimer < maximum)
        {
            bulletTimer += Time.unscaledDeltaTime;
            if (bulletTimer < maximum)
            {
                Time.timeScale = bulletTimer;
            }
            else
            {
                Time.timeScale = maximum;
            }
            yield return null;
        }
        bulletTimer = maximum;
    }

    #endregion

    /// <summary>
    /// Invoked by name from Start one second into a boss battle.
    /// </summary>
    void StartCountdown()
    {
        StartCoroutine(StartBossCountDown(3f, 1f));
    }

    /// <summary>
    /// Only logs focus changes; saving on focus is handled by GameInit.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            Debug.Log("Away from game");
        }
        else
        {
            Debug.Log("Back to Game");
        }
    }
}
