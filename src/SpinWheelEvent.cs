/*
 * Runs the prize-wheel screen. It reads the player's free and ad spin counts, picks which buttons,
 * tip text and countdown to show, and starts a spin on the wheel controller. The wheel calls
 * SpinEnd(reward) once for each sector it lands on, then SpinEnd() once at the end, when the
 * collected rewards are granted, saved and shown. The isSpining and waiting flags are shared
 * state: they block Escape, the shop button and Quit while a spin, a loading mask or the exit
 * transition is running. Music is one FMOD event instance kept for the life of the screen, and
 * effects are FMOD one-shots that are skipped when SFX is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpinWheelEvent : MonoBehaviour
{
    private static SpinWheelEvent _instance;

    /// <summary>
    /// Finds the scene's component on first access and caches it. If the cached object is later
    /// destroyed, the Unity null check fails and the next access searches again.
    /// </summary>
    public static SpinWheelEvent instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SpinWheelEvent>();
            }
            return _instance;
        }
    }

    public wheelController wheel;
    public director_spinwheel director;
    public timeControl_spinWheel waitTime;
    public GameObject SpinButtons;
    public GameObject coinSpinButton;
    public GameObject allRewardsPanel;
    public GameObject shopPanel;
    public GameObject loadingMask;
    public GameObject OutofCoinPanel;
    public GameObject NoADDialog;
    public ParticleSystem endParticle;

    [System.Serializable]
    public struct SpinWheelRewardSprite
    {
        public Enums.Reward rewardType;
        public Sprite rewardSprite;

        /// <summary>
        /// List.Find returns a default struct when nothing matches, with type None and a null
        /// sprite, so this check also means "not found".
        /// </summary>
        public bool isNull()
        {
            return (rewardType == Enums.Reward.None) ||
              (rewardSprite == null);
        }
    }

    [System.Serializable]
    public class SpinWheelReward
    {
        public Enums.Reward Type;
        public int Value;
        /// <summary>
        /// Relative weight for this reward when the wheel picks a sector; it is not a percentage.
        /// </summary>
        public int properbility;

        public SpinWheelReward(Enums.Reward type, int value)
        {
            this.Type = type;
            this.Value = value;
        }
    }

    /// <summary>
    /// Holds the rewards landed during the current spin. StartSpin clears it and SpinEnd(reward)
    /// appends to it.
    /// </summary>
    public List<SpinWheelReward> rewards = new List<SpinWheelReward>();
    [System.NonSerialized]
    private int coinCost = 10000;

    public List<SpinWheelRewardSprite> sprites;

    public Text credit;
    public Text premiumCredit;
    public Text freeCount;
    public Text adCount;

    [System.NonSerialized]
    int gemsNeeded;
    [System.NonSerialized]
    int shortOnMoney;
    public bool isSpining;
    public bool waiting;

    [Space(10)]
    [Header("Sound")]
    public AudioClip spinSingle;
    public AudioSource audioSource;
    public GameObject adDeniedIcon;

    private FMOD.Studio.EventInstance music;
    string musicAsset = "event:/UI/daily_challenge_music";
    string numberTick = "event:/UI/diamond_pickup";
    string buttonSound = "event:/Pause/button_click";
    string winEffect = "event:/FX/FX_victory_star";
    string dialogSound = "event:/FX/FX_victory_window";
    string fanfare = "event:/FX/FX_victory_fanfare";
    string mapJingle = "event:/UI/UI_map_opens";

    // Use this for initialization
    void Start()
    {
        // Toggles the curtain here, and Quit toggles it again on exit.
        if (CurtainPanel.instance != null)
        {
            CurtainPanel.instance.Toggle();
        }
        SetUpCredits();

        loadMusic();

        // Translatable must be initialised before RefreshWheelState, because director.setText
        // looks up translated text.
        Translatable.Init();

        RefreshWheelState();
        isSpining = false;

        // Ad availability can change while the screen is open, so the denied icon is re-checked
        // every second until Quit cancels it.
        InvokeRepeating("RefreshForbbidenIcon", 0, 1.0f);
    }

    public void RefreshWheelState()
    {
        DDService.TryRefreshADTime();
        CanSpin(false);
        coinSpinButton.SetActive(true);
        SpinButtons.SetActive(true);

        RefreshForbbidenIcon();
        // Counts are shown against fixed maxima: 3 free spins and 10 ad spins.
        freeCount.text = string.Format("{0}/{1}", PlayerProgression.FreeSpinCount, Constants.SPIN_WHELL_FREE_TIME_PERDAY);
        adCount.text = string.Format("{0}/{1}", PlayerProgression.ADSpinCount, Constants.SPIN_WHELL_AD_TIME_PERDAY);

        if (CanSpinAll())
        {
            director.setText("spinWheel.DoSpin");

        }
        else
        {
            director.setText("spinWheel.Spined");
        }
        // Passing true hides the countdown. Passing false shows it and counts down to the next
        // refill.
        waitTime.CheckState(CanSpinAll());
    }

    protected void RefreshForbbidenIcon()
    {
        adDeniedIcon.SetActive(!CanSpin(true));
    }

    public Sprite TryGetSprite(Enums.Reward type)
    {
        SpinWheelRewardSprite found = sprites.Find(x => x.rewardType == type);

        if (!found.isNull())
        {
            return found.rewardSprite;
        }
        Debug.LogError("Not Found in Sprites Dictionary");

        return null;
    }

    /// <summary>
    /// With AD false, the result is true only if a free spin is left. With AD true, that result is
    /// replaced: it is true only if an ad spin is left and the SDK can show an ad now.
    /// </summary>
    public bool CanSpin(bool AD = false)
    {
        DDService.TryRefreshADTime();
        bool canSpin = PlayerProgression.FreeSpinCount > 0;
        if (AD)
        {
            canSpin = PlayerProgression.ADSpinCount > 0 && VkSDK.Instance.CanShowAD();
        }

        return canSpin;
    }

    /// <summary>
    /// Ignores ad availability, so this is true while ADSpinCount is above 0 even if no ad can be
    /// shown.
    /// </summary>
    public bool CanSpinAll()
    {
        return (PlayerProgression.FreeSpinCount > 0 ||
          PlayerProgression.ADSpinCount > 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && !isSpining && !waiting)
        {
            // Escape closes the topmost panel first, rewards before shop, and only leaves the
            // screen when neither is open.
            if (allRewardsPanel.activeSelf)
            {
                allRewardsPanel.SetActive(false);
            }
            else if (shopPanel.activeSelf)
            {
                shopPanel.SetActive(false);
            }
            else
            {
                Quit();
            }
        }
        if (Input.GetKeyDown(KeyCode.S) && !isSpining && !waiting)
        {
            StartSpinFreeClicked();
        }
    }

    public void SetUpCredits()
    {
        credit.text = PlayerProgression.Credits.ToString();
        premiumCredit.text = PlayerProgression.PremiumCredits.ToString();
    }

    public void StartSpinFreeClicked()
    {
        if (CanSpin(false))
        {
            // The free spin is spent and saved before the wheel starts.
            PlayerProgression.FreeSpinCount--;
            BellariaUtils.SavePlayerData();
            StartSpin(1);
        }
    }

    public void StartSpinADClicked()
    {
        if (CanSpin(true))
        {
            // Music is paused while the ad plays; RequestADCallback resumes it.
            PauseMusic(true);
            VkSDK.Instance.RequestAD(RequestADCallback);
        }
        else if (!VkSDK.Instance.CanShowAD())
        {
            ShowNoADDialog();
        }
    }



    public void RequestADCallback(bool success)
    {
        PauseMusic(false);
        if (success)
        {
            // The count drops only after a successful ad. It is saved by the SavePlayerData call
            // at the end of addRewards.
            PlayerProgression.ADSpinCount--;
            StartSpin(1);
        }
        else
        {
            Debug.Log("SpinWheelRequestADFailed");
        }
    }

    void outofCoins(string code)
    {
    }

    public void buyCoinsSucceed()
    {
        // Grants the stored shortfall, then zeroes it so a repeated call adds nothing.
        BellariaUtils.AddCredits(shortOnMoney);
        shortOnMoney = 0;
        SetUpCredits();
    }

    private void StartSpin(int count)
    {
        playFMODSoundOnce(buttonSound);
        SpinButtons.SetActive(false);

        // Deactivating the countdown object also stops its running countdown coroutine.
        waitTime.gameObject.SetActive(false);
        rewards.Clear();

        // Every caller passes 1, so a spin lands one sector: the wheel calls SpinEnd(reward) once,
        // then SpinEnd().
        StartCoroutine(wheel.DoSpin(2.5f, count, false));
        isSpining = true;

    }

    public void SpinEnd(SpinWheelReward reward)
    {
        // Called by the wheel for each landed sector; the rewards are only collected here, not
        // granted yet.
        rewards.Add(reward);
        playFMODSoundOnce(numberTick);
    }

    public void SpinEnd()
    {
        playFMODSoundOnce(winEffect);
        StartCoroutine(PlayEndSound());
        // Rewards are granted and saved before RefreshWheelState redraws the counts and buttons.
        addRewards(rewards);
        waitTime.CheckState(CanSpinAll());
        // The all-rewards panel appears only for multi-sector spins; a one-sector spin skips it.
        if (rewards.Count > 1)
        {
            allRewardsPanel.GetComponent<showAllRewards>().showRewards(rewards);
        }
        endParticle.Play();
        RefreshWheelState();
        isSpining = false;

    }

    private void addRewards(List<SpinWheelReward> rewards)
    {
        for (int i = 0; i < rewards.Count; ++i)
        {
            switch (rewards[i].Type)
            {
                case Enums.Reward.PremiumCredits:
                    BellariaUtils.AddPremiumCredits(rewards[i].Value);
                    SetUpCredits();
                    break;
                case Enums.Reward.Credits:
                    BellariaUtils.AddCredits(rewards[i].Value);
                    SetUpCredits();
                    break;
                case Enums.Reward.Booster:
                    var booster = GameInfo.GetFreakItem(Enums.FreakItem.Boost);
                    // The first time a booster or spring is won, the item is only marked as bought
                    // and the reward's Value is not added. From then on Value adds to the count.
                    // Reward types without a case, such as None, grant nothing.
                    if (!booster.Bought)
                    {
                        booster.Buy = true;
                    }
                    else
                    {
                        GameInfo.BoostCount += rewards[i].Value;
                    }
                    break;
                case Enums.Reward.Spring:
                    var spring = GameInfo.GetFreakItem(Enums.FreakItem.Spring);
                    if (!spring.Bought)
                    {
                        spring.Buy = true;
                    }
                    else
                    {
                        GameInfo.SpringCount += rewards[i].Value;
                    }
                    break;
            }
        }
        BellariaUtils.SavePlayerData();
    }

    public void shopButtonClicked()
    {
        if (isSpining)
        {
            return;
        }
        playFMODSoundOnce(buttonSound);
        shopPanel.SetActive(true);
    }

    public void SetLoadingMask(float time)
    {
        loadingMask.SetActive(true);
        // While waiting is set, Escape and Quit are ignored until HideLoadingMask runs.
        waiting = true;
        Invoke("HideLoadingMask", time);
    }

    /// <summary>
    /// Can be called before the timer ends; it then cancels the pending call so the mask is not
    /// hidden a second time.
    /// </summary>
    public void HideLoadingMask()
    {
        waiting = false;
        loadingMask.SetActive(false);
        if (IsInvoking("HideLoadingMask"))
        {
            CancelInvoke("HideLoadingMask");
        }
    }

    public void Quit()
    {
        if (isSpining || waiting)
        {
            return;
        }
        // Setting isSpining keeps Escape, the shop button and a second Quit from acting during the
        // 0.75-second exit delay.
        isSpining = true;
        playFMODSoundOnce(buttonSound);
        CancelInvoke("RefreshForbbidenIcon");
        if (CurtainPanel.instance != null)
        {
            CurtainPanel.instance.Toggle();
        }
        BellariaUtils.SavePlayerData();
        playFMODSoundOnce(mapJingle);
        Invoke("loadMainMenu", 0.75f);
    }

    void loadMainMenu()
    {
        // Sets the target scene and windows, then loads PreloaderScene rather than the menu scene
        // directly.
        GameInfo.NextScene = Enums.Scene.Menu;
        GameInfo.CurrentWindow = Enums.Window.MainMenu;
        GameInfo.PreviousWindow = Enums.Window.SpinWheel;
        Application.LoadLevel("PreloaderScene");
    }

    public void ShowNoADDialog()
    {
        NoADDialog.SetActive(true);
    }

    /// <summary>
    /// Staggers the window sound and the fanfare 0.3 seconds apart after the win effect.
    /// </summary>
    IEnumerator PlayEndSound()
    {
        yield return new WaitForSeconds(0.3f);
        playFMODSoundOnce(dialogSound);
        yield return new WaitForSeconds(0.3f);
        playFMODSoundOnce(fanfare);
    }


    #region audio

    /// <summary>
    /// Stops the music at once and releases the event instance when the screen is disabled.
    /// </summary>
    void OnDisable()
    {
        if (music != null)
        {
            music.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }
        music.release();
    }



    /// <summary>
    /// Uses a Unity AudioSource clip, unlike the FMOD effects, but still respects the SFX setting.
    /// </summary>
    public void playSingleFlipperSound()
    {
        if (!GameInfo.SFXEnabled)
        {
            return;
        }
        audioSource.PlayOneShot(spinSingle);
    }

    void loadMusic()
    {
        if (music == null)
        {
            music = FMOD_StudioSystem.instance.GetEvent(musicAsset);
        }

        // The event always starts and is paused right away if music is off, so PauseMusic(false)
        // can resume it later.
        music.start();
        if (!GameInfo.MusicEnabled)
        {
            music.setPaused(true);
        }
    }

    /// <summary>
    /// Pausing always applies, but resuming only happens when music is enabled, so ad callbacks
    /// never turn on music the player switched off.
    /// </summary>
    public void PauseMusic(bool pause) {
        if(music.isValid()) {
            if(pause) {
                music.setPaused(true);
            } else if(GameInfo.MusicEnabled) {
                music.setPaused(false);
            }
        }
    }

    void playFMODSoundOnce(string path)
    {
        if (!GameInfo.SFXEnabled)
        {
            return;
        }
        FMOD_StudioSystem.instance.PlayOneShot(path, Vector3.zero);
    }

    #endregion
}
