/*
 * Drives the in-game HUD and its overlay panels for a Unity scene. A lazily found static instance
 * lets other scripts reach the single UIManagerGame in the scene. Update turns the shared CarInfo
 * RPM and speed values into smoothed needle angles every frame. It also watches GameManager for
 * death and then schedules the game-over panel. Most other members are called from outside to set
 * score, timer and credit text, show or hide bars, buttons and dialogs, and build the victory,
 * game-over and share panels from the shared state in GameInfo, PlayerProgression and GameEvents.
 * Delayed steps such as star effects and button re-enabling run through Invoke by method name, so
 * those names must match the private methods exactly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManagerGame : MonoBehaviour
{
    private static UIManagerGame _instance;

    public GameObject TopBar;
    public GameObject BottomBar;
    public GameObject PausePanel;
    public GameObject OutOfFuelPanel;
    public GameObject GameOverNotification;
    public GameObject RPMPointer;
    public GameObject SpeedPointer;
    public GameObject VictoryPanel;
    public GameObject StarContainer;
    public GameObject SampoNotification;
    public GameObject BoostButton;
    public GameObject SpringButton;
    public GameObject ShopPanel;
    public GameObject LoadingMask;
    public GameObject PurchaseFailedDialog;
    public GameObject NoADDialog;

    public NotificationBox NotificationBox;

    public Transform ProgressBar;

    public TextMesh Timer;
    public TextMesh AirScore;
    public TextMesh SpinScore;
    public TextMesh Credits;
    public TextMesh PremiumCredits;
    public TextMesh PlayerLevel;
    public TextMesh Countdown;
    public TextMesh SpecialDeliveryText;

    public Stars StarsScript;

    public Sprite FlagIcon;
    public Sprite ClockIcon;
    public Sprite NoDamageIcon;
    public Sprite BallSackIcon;
    public LevelUpEffect LevelUp;

    /// <summary>
    /// Needle angles in degrees from the last frame. Update feeds them back into SmoothDamp as the
    /// current value.
    /// </summary>
    private float eulerZRpm = 0.0f;
    private float eulerZSpeed = 0.0f;

    /// <summary>
    /// Set once a death or out-of-fuel screen has been triggered, so Update schedules the game-over
    /// notification at most once. OutOfFuel also sets it, which stops the game-over panel from
    /// following the out-of-fuel panel.
    /// </summary>
    private bool notificationCalled = false;

    /// <summary>
    /// Cached in Start from the first three children of StarContainer and revealed one by one by
    /// the Bling methods.
    /// </summary>
    private GameObject firstStar, secondStar, thirdStar;

    private float oldEulerZRpm;
    private float oldEulerZSpeed;

    /// <summary>
    /// SmoothDamp keeps its running velocity in these fields between frames. velocity3 and
    /// velocity4 are not used by the code shown.
    /// </summary>
    private float rpmNeedleVelocity;
    private float speedNeedleVelocity;
    private float velocity3;
    private float velocity4;

    /// <summary>
    /// Indexed by vehicle ID in ShowNotBoughtVehicle, so every vehicle that can be offered needs an
    /// ID below the nine entries here.
    /// </summary>
    private List<string> Tips = new List<string>() { "Tip.Vehicle1", "Tip.Vehicle2", "Tip.Vehicle3", "Tip.Vehicle4", "Tip.Vehicle5", "Tip.Vehicle6", "Tip.Vehicle7", "Tip.Vehicle8", "Tip.Vehicle9" };

    /// <summary>
    /// Indexed by character ID in ShowRewards, and by vehicle ID in ShowNotBoughtVehicle, so the
    /// array order must follow the enum values.
    /// </summary>
    public Sprite[] CharacterIcons;
    public GameObject[] VehicleObjects;

    /// <summary>
    /// Reset to false each time the share panel opens. While it is true, CanWatchVictoryAD returns
    /// false and the denied icon is shown.
    /// </summary>
    public bool victoryAdButtonClicked;
    /// <summary>
    /// Cached on first use by ShowInGameSharePanel or RefreshForbbidenIcon, so the scene search
    /// runs only once.
    /// </summary>
    private GameObject adDeniedObject;

    public static UIManagerGame instance
    {
        get
        {
            // FindObjectOfType runs only while nothing is cached. If the scene has no
            // UIManagerGame, this returns null and the next access searches again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIManagerGame>();
            }

            return _instance;
        }
    }

    void Start()
    {
        // Boost and spring buttons start with their counts as labels. A count of zero or less dims
        // the button at once through the Hide methods, which also schedule a re-check five seconds
        // later.
        if (GameInfo.BoostEnabled)
        {
            BoostButton.SetActive(true);
            BoostButton.transform.FindChild("Boost Sprite/Boost Icon").GetComponent<TextMesh>().text = GameInfo.BoostCount.ToString();
            if (GameInfo.BoostCount <= 0)
            {
                HideFartButton(GameInfo.BoostCount);
            }
        }
        else
        {
            BoostButton.SetActive(false);
        }

        if (GameInfo.SpringEnabled)
        {
            SpringButton.SetActive(true);
            SpringButton.transform.FindChild("amount").GetComponent<TextMesh>().text = GameInfo.SpringCount.ToString();
            if (GameInfo.SpringCount <= 0)
            {
                HideSpringButton(GameInfo.SpringCount);
            }
        }
        else
        {
            SpringButton.SetActive(false);
        }

        // StarContainer must have at least three children, or GetChild throws here.
        firstStar = StarContainer.transform.GetChild(0).gameObject;
        secondStar = StarContainer.transform.GetChild(1).gameObject;
        thirdStar = StarContainer.transform.GetChild(2).gameObject;
        UpdateExperience();

        // Boss battles hide the star counter without deactivating it: sprites are switched off and
        // texts are made fully transparent. GetComponentsInChildren includes the Stars object
        // itself, so its own sprite is switched off too. That is why episode 5 switches that
        // sprite and the boss icon back on.
        if (GameInfo.BossBattle)
        {
            SpriteRenderer[] starSprites = GameObject.Find("Left Corner/Stars").transform.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sprite in starSprites)
            {
                sprite.enabled = false;
            }

            TextMesh[] starTexts = GameObject.Find("Left Corner/Stars").transform.GetComponentsInChildren<TextMesh>();
            foreach (TextMesh t in starTexts)
            {
                t.color = new Color(0, 0, 0, 0);
            }

            if (GameInfo.CurrentEpisode == 5)
            {
                GameObject.Find("Left Corner/Stars").transform.GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("Left Corner/Stars/Boss Special Delivery Icon").transform.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    void Update()
    {
        // Needles freeze while paused. The checks against zero max values keep the ratios from
        // dividing by zero.
        if (!GameManager.IsPaused)
        {
            if (CarInfo.MaxRPM != 0)
            {
                // The RPM ratio maps 0 to 75 degrees and 1 to -88 degrees, and Lerp clamps it to
                // that range. For example, RPM 3000 of MaxRPM 6000 gives LerpAngle(75, -88, 0.5) =
                // -6.5. SmoothDamp then eases toward that angle over about 0.5 s.
                eulerZRpm = Mathf.LerpAngle(75.0f, -88.0f, CarInfo.RPM / CarInfo.MaxRPM);
                eulerZRpm = Mathf.SmoothDamp(oldEulerZRpm, eulerZRpm, ref rpmNeedleVelocity, 0.5f);
                RPMPointer.transform.localEulerAngles = new Vector3(0.0f, 0.0f, eulerZRpm);
                oldEulerZRpm = eulerZRpm;
            }

            if (CarInfo.MaxSpeed != 0)
            {
                // Speed maps 0 to 105 degrees and full speed to -110 degrees. Half speed gives
                // -2.5. The much shorter 0.05 s smoothing time makes this needle follow almost at
                // once.
                eulerZSpeed = Mathf.Lerp(105.0f, -110.0f, CarInfo.Speed / CarInfo.MaxSpeed);
                eulerZSpeed = Mathf.SmoothDamp(oldEulerZSpeed, eulerZSpeed, ref speedNeedleVelocity, 0.05f);
                SpeedPointer.transform.localEulerAngles = new Vector3(0.0f, 0.0f, eulerZSpeed);
                oldEulerZSpeed = eulerZSpeed;
            }
        }

        // Runs once per death. The explosion mix plays immediately, and the game-over panel
        // appears four seconds later through Invoke.
        if (GameManager.IsDead && !notificationCalled && !GameManager.IsPaused)
        {
            notificationCalled = true;
            GameInfo.CurrentWindow = Enums.Window.Dead;
            GameSoundManager.instance.PlayExplodeMix();
            Invoke("ShowGameOverNotification", 4.0f);
        }
    }

    public void ShowPauseMenu()
    {
        // The panel is activated first because GameObject.Find below only finds active objects.
        PausePanel.SetActive(true);

        // The "Disabled" overlays are only ever hidden here, never re-shown. A setting switched
        // off mid-game is not reflected by this method.
        if (GameInfo.SFXEnabled)
        {
            GameObject.Find("SFX Button/SFX Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        }

        if (GameInfo.MusicEnabled)
        {
            GameObject.Find("Music Button/Music Sprite/Disabled").GetComponent<SpriteRenderer>().enabled = false;
        }

        if (!PlayerProgression.UnlimitedFuel)
        {
            TextMesh fuelText = PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").GetComponent<TextMesh>();
            // Episodes 1 to 6 each have their own cost constant. Any other episode leaves the
            // label text unchanged.
            switch (GameInfo.CurrentEpisode)
            {
                case 1:
                    fuelText.text = Constants.HILLBILLY_FUEL_COST.ToString();
                    break;
                case 2:
                    fuelText.text = Constants.GHETTO_FUEL_COST.ToString();
                    break;
                case 3:
                    fuelText.text = Constants.SCIFI_FUEL_COST.ToString();
                    break;
                case 4:
                    fuelText.text = Constants.COMMUNISM_FUEL_COST.ToString();
                    break;
                case 5:
                    fuelText.text = Constants.ESCOBAR_FUEL_COST.ToString();
                    break;
                case 6:
                    fuelText.text = Constants.NORVAVEL_FUEL_COST.ToString();
                    break;
            }
        }
        else
        {
            // With unlimited fuel, both the cost label and its icon are removed from the restart
            // button.
            PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").gameObject.SetActive(false);
            PausePanel.transform.FindChild("Restart Button/Restart Sprite/Fuel Icon").gameObject.SetActive(false);
        }
    }

    public void SetAirScore(int score)
    {
        // The score effect restarts before the text changes, so each new value replays the effect.
        // The text is the number followed by "-".
        AirScore.GetComponent<ScoreEffect>().Restart();
        AirScore.text = score.ToString() + "-";
    }

    public void ShowLevelUp()
    {
        LevelUp.Restart();
        LevelUp.Play();
        // The level-up effect stops after 1.1 s through HideLevelUp.
        Invoke("HideLevelUp", 1.1f);
    }

    public void HideLevelUp()
    {
        LevelUp.Stop();
    }

    public void ShowSpinScore()
    {
        SpinScore.GetComponent<MeshRenderer>().enabled = true;
        SpinScore.GetComponent<ScoreEffect>().Play();
    }

    public void HideSpinScore()
    {
        // Clearing the text and disabling the renderer both hide the score. ShowSpinScore only
        // re-enables the renderer, so SetSpinScore must supply text again.
        SpinScore.text = string.Empty;
        SpinScore.GetComponent<MeshRenderer>().enabled = false;
        SpinScore.GetComponent<ScoreEffect>().Stop();
    }

    public void SetSpinScore(int score)
    {
        SpinScore.GetComponent<ScoreEffect>().Restart();
        SpinScore.text = score.ToString() + "-";
    }

    public void ShowAirScore()
    {
        AirScore.GetComponent<MeshRenderer>().enabled = true;
        AirScore.GetComponent<ScoreEffect>().Play();
    }

    public void HideAirScore()
    {
        AirScore.text = string.Empty;
        AirScore.GetComponent<MeshRenderer>().enabled = false;
        AirScore.GetComponent<ScoreEffect>().Stop();
    }

    public void HidePauseMenu()
    {
        PausePanel.SetActive(false);
    }

    public void UpdateExperience()
    {
        // Does nothing when no character is selected.
        if (GameInfo.CurrentCharacter != null)
        {
            FreakData.Character character = GameInfo.CurrentCharacter;
            // Bar width is the share of experience toward the next level, scaled to a full width
            // of 0.17. For example, 50 of 200 gives 0.25, so the x scale is 0.0425. The casts
            // avoid integer division. CurrentLevel must be at least 1 and within ExpForUpgrade.
            // Ratios above 1 clamp to the full width.
            ProgressBar.localScale = new Vector3(Mathf.Lerp(0.0f, 0.17f, (float)character.CurrentExp / (float)character.ExpForUpgrade[character.CurrentLevel - 1]), ProgressBar.localScale.y, ProgressBar.localScale.z);
            PlayerLevel.text = character.CurrentLevel.ToString();
        }
    }

    public void UpdateCredits(int value)
    {
        Credits.text = value.ToString();
    }

    public void UpdatePremiumCredits(int value)
    {
        PremiumCredits.text = value.ToString();
    }

    /// <summary>
    /// Called only through Invoke from Update. The random tip set here is replaced by a vehicle tip
    /// when ShowNotBoughtVehicle finds a vehicle to offer. The fail sprite is looked up by name,
    /// using the character ID as its suffix.
    /// </summary>
    private void ShowGameOverNotification()
    {
        GameOverNotification.SetActive(true);
        GameOverNotification.transform.FindChild("Restart Button/Restart Sprite/Fuel Text").GetComponent<TextMesh>().text = GameInfo.CurrentEpisodeData.FuelCost.ToString();
        GameOverNotification.transform.FindChild("ProTip Text").GetComponent<Translatable>().SetText(Constants.Tips[Random.Range(0, Constants.Tips.Length)], string.Empty, false);
        GameOverNotification.transform.FindChild("Episode Text").GetComponent<Translatable>().SetText(Constants.Maps[GameInfo.CurrentEpisode], " " + GameInfo.CurrentCheckpoint, false);
        ShowRewards(GameOverNotification.transform.FindChild("Rewards Container"));
        ShowNotBoughtVehicle(GameOverNotification.transform.FindChild("Right Container/NotBoughtVehicle"), true);
        GameOverNotification.transform.FindChild("Fail Sprites/Fail Sprite " + ((int)GameInfo.CurrentCharacter.ID).ToString()).gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides by switching off renderers and colliders and making text transparent, while leaving
    /// the GameObjects active so their scripts keep running. The same pattern is used in ShowItem,
    /// HideItem and the bottom bar methods.
    /// </summary>
    public void HideTopBar()
    {
        SpriteRenderer[] sprites = TopBar.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sprites)
        {
            r.enabled = false;
        }

        TextMesh[] texts = TopBar.transform.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
            t.color = new Color(0, 0, 0, 0);
        }

        Collider2D[] colliders = TopBar.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }

    public void ShowItem(GameObject item)
    {
        SpriteRenderer[] sprites = item.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sprites)
        {
            r.enabled = true;
        }

        TextMesh[] texts = item.transform.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
            // Every text becomes opaque white, whatever colour it had before it was hidden.
            t.color = new Color(1, 1, 1, 1);
        }

        Collider2D[] colliders = item.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }
    }

    public void HideItem(GameObject item)
    {
        SpriteRenderer[] sprites = item.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sprites)
        {
            r.enabled = false;
        }

        TextMesh[] texts = item.transform.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
            t.color = new Color(0, 0, 0, 0);
        }

        Collider2D[] colliders = item.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }

    public void ShowBottomBar()
    {
        SpriteRenderer[] sprites = BottomBar.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sprites)
        {
            r.enabled = true;
        }

        TextMesh[] texts = BottomBar.transform.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
            t.color = new Color(1, 1, 1, 1);
        }

        Collider2D[] colliders = BottomBar.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colliders)
        {
            c.enabled = true;
        }
    }

    public void HideBottomBar()
    {
        SpriteRenderer[] sprites = BottomBar.transform.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sprites)
        {
            r.enabled = false;
        }

        TextMesh[] texts = BottomBar.transform.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
            t.color = new Color(0, 0, 0, 0);
        }

        Collider2D[] colliders = BottomBar.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colliders)
        {
            c.enabled = false;
        }
    }

    /// <summary>
    /// Unlike HideBottomBar, this deactivates whole objects. ShowFartButton then stops re-enabling
    /// the boost button, because it checks BottomBar.activeSelf.
    /// </summary>
    public void DisableUI()
    {
        TopBar.SetActive(false);
        BottomBar.SetActive(false);
    }

    public void DisableBottomUI()
    {
        BottomBar.SetActive(false);
    }

    public void SetDialogueText(string value)
    {
        // Finds the text by name across the scene, so the dialog must be active when this is
        // called.
        GameObject.Find("Dialog Text").GetComponent<TextMesh>().text = value;
    }
    public void ShowVictoryWindow(int objectivesCompleted, List<Objective> objectives, bool newBestTime = false, bool firstTime = true)
    {
        // Star reveals are scheduled at 2.5 s and then every 0.5 s, one per completed objective.
        // For example, two objectives give reveals at 2.5 s and 3.0 s. Counts outside 1 to 3 show
        // no stars.
        float time = 2.5f;
        VictoryPanel.SetActive(true);

        if (objectivesCompleted == 3)
        {
            Invoke("FirstBling", time);
            time += 0.5f;
            Invoke("SecondBling", time);
            time += 0.5f;
            Invoke("ThirdBling", time);
            time += 0.5f;
        }
        else if (objectivesCompleted == 2)
        {
            Invoke("FirstBling", time);
            time += 0.5f;
            Invoke("SecondBling", time);
            time += 0.5f;
        }
        else if (objectivesCompleted == 1)
        {
            Invoke("FirstBling", time);
            time += 0.5f;
        }

        // Each objective type has a fixed slot: Completed uses Challenge 1, FastTime uses
        // Challenge 2, and NoDamage or BallSack uses Challenge 3. OK icons are only switched off
        // for unfinished objectives and are never switched back on here.
        foreach (Objective objective in objectives)
        {
            if (objective is Completed && !objective.Done)
            {
                VictoryPanel.transform.FindChild("Challenge Container/Challenge 1/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
            }

            if (objective is FastTime)
            {
                if (!objective.Done)
                {
                    VictoryPanel.transform.FindChild("Challenge Container/Challenge 2/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
                }

                // The required time is formatted as a basic clock and followed by
                // GameInfo.ExtraTimeText.
                VictoryPanel.transform.FindChild("Challenge Container/Challenge 2/Challenge Text").GetComponent<Translatable>().SetText("Challenge.BeatTime", " " + BellariaUtils.GetClockFormat((objective as FastTime).Requirement, Enums.ClockFormat.Basic) + GameInfo.ExtraTimeText, false);
            }

            if (objective is NoDamage)
            {
                VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = NoDamageIcon;
                VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Text").GetComponent<Translatable>().SetText("Challenge.NoDamage", string.Empty, false);

                if (!objective.Done)
                {
                    VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
                }
            }

            if (objective is BallSack)
            {
                string ballSackKey = string.Empty;
                VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Icon").GetComponent<SpriteRenderer>().sprite = BallSackIcon;

                // Requirements of 1 to 3 sacks choose a translated line. Any other value leaves
                // the text empty.
                switch ((int)(objective as BallSack).Requirement)
                {
                    case 1:
                        ballSackKey = Translatable.GetTranslation("Challenge.DeliverOneSack", false);
                        break;
                    case 2:
                        ballSackKey = Translatable.GetTranslation("Challenge.DeliverTwoSacks", false);
                        break;
                    case 3:
                        ballSackKey = Translatable.GetTranslation("Challenge.DeliverThreeSacks", false);
                        break;
                }

                VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge Text").GetComponent<Translatable>().SetText(ballSackKey, false);

                if (!objective.Done)
                {
                    VictoryPanel.transform.FindChild("Challenge Container/Challenge 3/Challenge OK Icon").GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

        if (newBestTime)
        {
            VictoryPanel.transform.FindChild("Best Time Container").gameObject.SetActive(true);
            VictoryPanel.transform.FindChild("Best Time Container/Best Time Value").GetComponent<TextMesh>().text = BellariaUtils.GetClockFormat(GameInfo.CurrentCheckpointData.BestTime, Enums.ClockFormat.WatchClock);
        }

        ShowRewards(VictoryPanel.transform.FindChild("Rewards Container"));
        // With fewer than three objectives done, a vehicle purchase offer is shown. With all three
        // done, the ad share panel is shown instead.
        if (objectivesCompleted < 3)
        {
            ShowNotBoughtVehicle(VictoryPanel.transform.FindChild("Right Container/NotBoughtVehicle"),false);
        }
        else
        {
            ShowInGameSharePanel(VictoryPanel.transform.FindChild("Right Container/SharePanel"));
        }

        // The panel stays active while it is filled in, because FindChild and GetComponent calls
        // above rely on it. It is then hidden and shown again by TriggerWin after one second,
        // before the first star at 2.5 s.
        VictoryPanel.SetActive(false);
        Invoke("TriggerWin", 1.0f);
    }

    public void VehicleBought(Transform Panel)
    {
        // Both counters are reread from PlayerProgression, so the purchase must already be
        // recorded there.
        UpdatePremiumCredits(PlayerProgression.PremiumCredits);
        UpdateCredits(PlayerProgression.Credits);

        Panel.transform.FindChild("buy-button").gameObject.SetActive(false);
        Panel.transform.FindChild("result-text").GetComponent<Translatable>().SetText("Common.Bought", string.Empty, false);
    }

    public void VehicleNotBought(Transform Panel)
    {
        Panel.transform.FindChild("buy-button").gameObject.SetActive(false);
        Panel.transform.FindChild("result-text").GetComponent<Translatable>().SetText("UI.NotEnoughGems", string.Empty, false);
    }

    public void ShowRewards(Transform Target)
    {
        // Shows the experience and token totals collected by GameEvents, plus the current
        // character's icon.
        Target.FindChild("exp/amount-text").GetComponent<TextMesh>().text = GameEvents.instance.ExperienceCount.ToString();
        Target.FindChild("tokens/amount-text").GetComponent<TextMesh>().text = GameEvents.instance.TokenCount.ToString();
        Target.FindChild("character-slot/character-icon").GetComponent<SpriteRenderer>().sprite = CharacterIcons[(int)GameInfo.CurrentCharacter.ID];
    }

    void ShowNotBoughtVehicle(Transform Target, bool ShowTip)
    {
        Target.gameObject.SetActive(true);
        List<FreakData.Vehicle> notBoughtVehicles = new List<FreakData.Vehicle>();
        // Candidates are vehicles that are not bought, excluding Sixth and Ninth.
        foreach (FreakData.Vehicle v in PlayerProgression.Vehicles)
        {
            if (v.Bought)
            { 
                continue;            
            }
            else
            {
                if (v.GetID() == Enums.Vehicle.Sixth)
                    continue;
                if (v.GetID() == Enums.Vehicle.Ninth)
                    continue;

                notBoughtVehicles.Add(v);
            }
        }

        // With nothing left to offer, the slot and its parent container are both hidden and
        // GameEvents.VehicleToBuy keeps its previous value.
        if (notBoughtVehicles.Count <= 0)
        {
            Target.gameObject.SetActive(false);
            Target.parent.gameObject.SetActive(false);
            return;
        }

        // Random.Range with integers excludes the upper bound. Three candidates give an index of
        // 0, 1 or 2. The chosen vehicle is stored on GameEvents for the buy button to use.
        GameEvents.instance.VehicleToBuy = notBoughtVehicles[Random.Range(0, notBoughtVehicles.Count)];
        int index = (int)GameEvents.instance.VehicleToBuy.GetID();
        var vehicle = Instantiate(VehicleObjects[index]) as GameObject;
        // Parenting keeps the world position, and the next line then snaps the model onto the
        // vehicle point.
        vehicle.transform.SetParent(Target.FindChild("vehicle-point"), true);
        vehicle.transform.localPosition = Vector3.zero;

        Target.FindChild("vehicle-name-text").GetComponent<Translatable>().SetText(GameEvents.instance.VehicleToBuy.LanguageKey, string.Empty, false);
        Target.FindChild("buy-button/price-text").GetComponent<TextMesh>().text = GameEvents.instance.VehicleToBuy.BasePrice.ToString();

        // Only the game-over panel passes true. The tip is taken from Tips by the offered
        // vehicle's ID.
        if (ShowTip)
        {
            string tipKey = Tips[index];
            GameOverNotification.transform.FindChild("ProTip Text").GetComponent<Translatable>().SetText(tipKey, string.Empty, false);
        }
    }

    void ShowInGameSharePanel(Transform Target)
    {
        // Ad time is refreshed before VictoryADTimes is read for the "remaining/5" counter.
        DDService.TryRefreshADTime();
        victoryAdButtonClicked = false;
        Target.gameObject.SetActive(true);
        Target.FindChild("count").GetComponent<TextMesh>().text = string.Format("{0}/{1}", PlayerProgression.VictoryADTimes, 5);

        if (adDeniedObject == null)
        {
            adDeniedObject = Target.FindChild("denied").gameObject;
        }

        adDeniedObject.SetActive(!CanWatchVictoryAD());
        // Re-checks the denied icon every second, starting immediately. OnDisable cancels it.
        InvokeRepeating("RefreshForbbidenIcon", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshForbbidenIcon");
    }

    public void RefreshForbbidenIcon()
    {
        // Covers calls made before ShowInGameSharePanel has cached the icon.
        if (adDeniedObject == null)
        {
            adDeniedObject = VictoryPanel.transform.FindChild("Right Container/SharePanel/denied").gameObject;
        }

        adDeniedObject.SetActive(!CanWatchVictoryAD());
    }

    public bool CanWatchVictoryAD()
    {
        // An ad is allowed only if victory ad uses remain, the VK SDK reports one can be shown,
        // and the button has not been clicked since the panel opened.
        return PlayerProgression.VictoryADTimes > 0 && VkSDK.Instance.CanShowAD() && !victoryAdButtonClicked;
    }

    public void ShowShop()
    {
        ShopPanel.SetActive(true);

        // Only one level of return is stored. Opening the shop again before HideShop would
        // overwrite PreviousWindow with Shop.
        GameInfo.PreviousWindow = GameInfo.CurrentWindow;
        GameInfo.CurrentWindow = Enums.Window.Shop;
    }

    public void HideShop()
    {
        GameInfo.CurrentWindow = GameInfo.PreviousWindow;
        ShopPanel.SetActive(false);
    }

    private void TriggerWin()
    {
        VictoryPanel.SetActive(true);
    }

    /// <summary>
    /// Each Bling reveals its star, plays the first particle system found under it, and plays the
    /// star sound.
    /// </summary>
    private void FirstBling()
    {
        firstStar.SetActive(true);
        firstStar.GetComponentInChildren<ParticleSystem>().Play();
        GameSoundManager.instance.PlayStarHit();
    }

    private void SecondBling()
    {
        secondStar.SetActive(true);
        secondStar.GetComponentInChildren<ParticleSystem>().Play();
        GameSoundManager.instance.PlayStarHit();
    }

    private void ThirdBling()
    {
        thirdStar.SetActive(true);
        thirdStar.GetComponentInChildren<ParticleSystem>().Play();
        GameSoundManager.instance.PlayStarHit();
    }

    public void UpdateTimer(int time)
    {
        // Skips the update only when the game is both paused and dead. Either state alone still
        // updates the timer.
        if (GameManager.IsPaused && GameManager.IsDead)
        {
            return;
        }
        Timer.text = BellariaUtils.GetClockFormat(time, Enums.ClockFormat.Basic);
    }

    public void UpdateSpecialDeliveryText(int count, int target)
    {
        // Shows progress as "count/target". For example, 1/3 is red and 3/3 is white. Counts above
        // the target also show white.
        SpecialDeliveryText.text = count + "/" + target;

        if (count < target)
        {
            SpecialDeliveryText.color = Constants.TEXT_RED;
        }
        else
        {
            SpecialDeliveryText.color = Constants.TEXT_WHITE;
        }
    }

    public void ChangeTimerColor(Color color)
    {
        Timer.color = color;
    }

    public void OutOfFuel()
    {
        // Marks the end screen as handled so Update does not also schedule the game-over panel.
        // The back and GUI buttons are re-enabled so the out-of-fuel panel can be used.
        notificationCalled = true;
        GameEvents.instance.BackButtonDisabled = false;
        GameEvents.instance.GUIButtonsDisabled = false;

        if (PausePanel.activeSelf)
        {
            PausePanel.SetActive(false);
        }

        if (VictoryPanel.activeSelf)
        {
            VictoryPanel.SetActive(false);
        }

        OutOfFuelPanel.SetActive(true);
    }

    /// <summary>
    /// Updates the count, fades the button and turns off its first collider, then tries to restore
    /// it after five seconds. GetComponentInChildren returns the first match, including the button
    /// itself.
    /// </summary>
    public void HideFartButton(int shotsLeft)
    {
        BoostButton.transform.FindChild("Boost Sprite/Boost Icon").GetComponent<TextMesh>().text = shotsLeft.ToString();
        BoostButton.GetComponentInChildren<SpriteRenderer>().color = Constants.FADE_COLOR;
        BoostButton.GetComponentInChildren<Collider2D>().enabled = false;
        Invoke("ShowFartButton", 5f);
    }

    public void HideSpringButton(int amount)
    {
        SpringButton.transform.FindChild("amount").GetComponent<TextMesh>().text = amount.ToString();
        SpringButton.GetComponentInChildren<SpriteRenderer>().color = Constants.FADE_COLOR;
        SpringButton.GetComponentInChildren<Collider2D>().enabled = false;
        Invoke("ShowSpringButton", 5f);
    }

    private void ShowSpringButton()
    {
        // With no springs left, the button stays faded and disabled.
        if (GameInfo.SpringCount <= 0)
            return;

        SpringButton.GetComponentInChildren<SpriteRenderer>().color = Color.white;
        SpringButton.GetComponentInChildren<Collider2D>().enabled = true;
    }

    public void ShowNotification()
    {
        NotificationBox.ShowNotification(Translatable.GetTranslation("UI.Achievement", false), Translatable.GetTranslation("UI.AchievementUnlocked", false));
    }

    public void ShowFartButton()
    {
        // Re-enabled only while both the bottom bar and the button are active. In the tutorial, or
        // before progression is initialized, the count is ignored. Otherwise at least one boost is
        // required.
        if (BottomBar.activeSelf && BoostButton.activeSelf)
        {
            if (GameInfo.Tutorial || !PlayerProgression.Initialized)
            {
                BoostButton.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                BoostButton.GetComponentInChildren<Collider2D>().enabled = true;
            }
            else
            {
                if (GameInfo.BoostCount > 0)
                {
                    BoostButton.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                    BoostButton.GetComponentInChildren<Collider2D>().enabled = true;
                }
            }
        }
    }

    public void SetCountdownText(string text)
    {
        // Setting text shows the countdown again after HideCountdownText has hidden it.
        if (!Countdown.GetComponent<MeshRenderer>().enabled)
        {
            Countdown.GetComponent<MeshRenderer>().enabled = true;
        }

        Countdown.text = text;
    }

    public void HideCountdownText()
    {
        Countdown.GetComponent<MeshRenderer>().enabled = false;
    }

    public void SetSackCount(int count)
    {
        // Every BallSack objective writes to the same text, so the last one found sets the target.
        // Only the Escobar car uses the live sack count from SackCounter. Other vehicles show
        // zero.
        foreach (Objective objective in GameInfo.CurrentCheckpointData.Objectives)
        {
            if (objective is BallSack)
            {
                BallSack ballSack = objective as BallSack;

                if (GameInfo.CurrentVehicle is FreakData.EscobarCar)
                {
                    UpdateSpecialDeliveryText(SackCounter.instance.SackCount, (int)ballSack.Requirement);
                }
                else
                {
                    UpdateSpecialDeliveryText(0, (int)ballSack.Requirement);
                }

            }
        }
    }

    public void SetLoadingMask(bool value, string messageKey = "Facebook.Processing")
    {
        // The message text is set even when the mask is being hidden.
        LoadingMask.transform.FindChild("Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(messageKey, false);
        LoadingMask.SetActive(value);
    }

    public void SetLoadingMask(bool value, float timeout, string messageKey = "Facebook.Processing")
    {
        LoadingMask.transform.FindChild("Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(messageKey, false);
        LoadingMask.SetActive(value);
        // The timeout is handed to the GameLoadingMask component after the mask's active state is
        // set.
        LoadingMask.GetComponent<GameLoadingMask>().Timeout = timeout;
    }

    public void ShowPurchaseFailedDialog()
    {
        PurchaseFailedDialog.SetActive(true);
    }

    public void HidePurchaseFailDialog()
    {
        PurchaseFailedDialog.SetActive(false);
    }

    public void ShowNoADDialog()
    {
        NoADDialog.SetActive(true);
    }

    public void HideNoADDialog()
    {
        NoADDialog.SetActive(false);
    }
}
