/*
 * Plays a game session's sound through FMOD Studio event instances. Start reads the current
 * vehicle and episode from GameInfo and loads their engine, ambient and music assets. LoadMusic
 * and LoadSFX then create the instances and fetch the parameters that FixedUpdate drives from
 * CarInfo on each physics step. The looping sounds (engine, ambient, music, tire screech, brake)
 * are started once and then paused or resumed, while short effects are started per call or fired
 * as one-shots at the camera position. Other code reaches the component through the static
 * instance property, and OnDisable stops and releases the instances it created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GameSoundManager : MonoBehaviour
{
    #region public variables
    /// <summary>
    /// Cache behind the instance property, filled on first access.
    /// </summary>
    static GameSoundManager _instance;
    
    /// <summary>
    /// Assets assigned on the component. LoadSFX turns most of them into event instances, while
    /// MetalBoardClank, LaceIsOn, YouSuckl and the countdown ticks are only played as one-shots.
    /// </summary>
    public FMODAsset HeadHit;
    public FMODAsset BodyHit;
    public FMODAsset TireHit;
    public FMODAsset CoinPickupSmall;
    public FMODAsset CoinPickupLarge;
    public FMODAsset PauseEffect;
    public FMODAsset AirScoreEffect;
    public FMODAsset ClickSound;
    public FMODAsset FlipSound;

    public FMODAsset SwooshEffect;
    public FMODAsset ChingEffect;
    public FMODAsset Explode;
    public FMODAsset ExplodeLaugh;
    public FMODAsset VictoryFanfare;
    public FMODAsset VictoryWindow;
    public FMODAsset VictoryStar;
    public FMODAsset Gasoline;

    public FMODAsset BoardClank;
    public FMODAsset MetalBoardClank;

    public FMODAsset VictoryMix;
    public FMODAsset FailMix;
    public FMODAsset ExplodeMix;

    public FMODAsset RedBullSlurb;

    public FMODAsset LaceIsOn;
    public FMODAsset YouSuckl;

    /// <summary>
    /// Surface variants. Start copies one of each pair into tireScreechInstance and
    /// brakeEffectInstance, chosen by the episode's effect paths.
    /// </summary>
    public FMODAsset AsphaltScreech;
    public FMODAsset GravelScreech;
    public FMODAsset AsphaltBrake;
    public FMODAsset GravelBrake;

    
    /// <summary>
    /// Text element showing FMOD DSP load. FixedUpdate fills it only while its game object is
    /// active.
    /// </summary>
    public GUIText DSPUsage;

    /// <summary>
    /// Indexed by PlayCountDownTick. It is created with four slots, so indices 0 to 3 are valid
    /// unless the inspector resizes it.
    /// </summary>
    public FMODAsset[] CountdownTicks = new FMODAsset[4];
    #endregion

    #region private variables

    private Transform cameraTransform;
  
    /// <summary>
    /// Assets chosen in Start from the vehicle and episode data. LoadMusic and LoadSFX create the
    /// event instances from them.
    /// </summary>
    private FMODAsset engineSoundInstance;
    private FMODAsset musicInstance;
    private FMODAsset ambientEffectInstance;

    private FMODAsset tireScreechInstance;
    private FMODAsset brakeEffectInstance;

    /// <summary>
    /// Range of the engine event's RPM parameter, copied from the current vehicle. FixedUpdate maps
    /// the car's state into this range.
    /// </summary>
    private float MIN_RPM;
    private float MAX_RPM;
    private float currentRPM;
    /// <summary>
    /// Seconds spent airborne in the current jump, reset to zero on every grounded step.
    /// </summary>
    private float tireTimer;

    private FMOD.Studio.EventInstance engine;
    private FMOD.Studio.EventInstance music;
    private FMOD.Studio.EventInstance ambientEffect;

    private FMOD.Studio.EventInstance headHit;
    private FMOD.Studio.EventInstance bodyHit;

    private FMOD.Studio.EventInstance tireHit;

    private FMOD.Studio.EventInstance coinPickupSmall;
    private FMOD.Studio.EventInstance coinPickupLarge;

    private FMOD.Studio.EventInstance pauseEffect;
    private FMOD.Studio.EventInstance airScoreEffect;
    private FMOD.Studio.EventInstance clickEffect;
    private FMOD.Studio.EventInstance swooshEffect;
    private FMOD.Studio.EventInstance flipSound;
    private FMOD.Studio.EventInstance chingEffect;

    private FMOD.Studio.EventInstance explodeEffect;
    
    private FMOD.Studio.EventInstance tireScreechEffect;
    private FMOD.Studio.EventInstance brakeEffect;

    private FMOD.Studio.EventInstance explodeLaugh;
    private FMOD.Studio.EventInstance victoryFanfare;
    private FMOD.Studio.EventInstance victoryWindow;
    private FMOD.Studio.EventInstance victoryStar;

    private FMOD.Studio.EventInstance boardClank;

    private FMOD.Studio.EventInstance victoryMix;
    private FMOD.Studio.EventInstance failMix;
    private FMOD.Studio.EventInstance explodeMix;

    private FMOD.Studio.EventInstance redBullSlurb;


    /// <summary>
    /// Parameter handles fetched from the event instances in LoadSFX. Setting one changes the
    /// matching running event.
    /// </summary>
    private FMOD.Studio.ParameterInstance engineRPM;
    private FMOD.Studio.ParameterInstance ambientEXCITEMENT;
    private FMOD.Studio.ParameterInstance headHitINTENSITY;
    private FMOD.Studio.ParameterInstance tireHitINTENSITY;
    private FMOD.Studio.ParameterInstance bodyHitINTENSITY;
    private FMOD.Studio.ParameterInstance musicSWEEP;
    private FMOD.Studio.ParameterInstance airScorePITCH;


    private FMOD.Studio.PLAYBACK_STATE state;
    private FMOD.Channel channel;


    /// <summary>
    /// Airtime build-up that drives the ambient excitement parameter. It rises while the car is
    /// airborne and decays after landing.
    /// </summary>
    private float boosterTimer;

    /// <summary>
    /// Every DSP usage sample taken while the display is active. The shown average covers all of
    /// them since Start.
    /// </summary>
    private List<float> dspStats;
    private float dspAverage;

    /// <summary>
    /// Gates all work in FixedUpdate. BugFix sets it, and Start schedules BugFix 0.25 seconds after
    /// loading the sounds.
    /// </summary>
    private bool ready = false;

    /// <summary>
    /// Last screech and brake state acted on, so FixedUpdate only pauses or unpauses the loops when
    /// CarInfo's flags change.
    /// </summary>
    private bool isScreeching;
    private bool isBraking;

    /// <summary>
    /// Set in Start for the sci-fi vehicle type. While it is true, FixedUpdate leaves the screech
    /// and brake loops and their volume alone.
    /// </summary>
    private bool disableTireSounds = false;
    #endregion

    #region accessors

    public static GameSoundManager instance
    {
        get
        {
            // Uses Unity's overloaded boolean test, so a destroyed component also counts as
            // missing and the scene is searched again. The property returns null if no
            // GameSoundManager exists.
            if (!_instance)
            {
                _instance = GameObject.FindObjectOfType<GameSoundManager>();
            }
            return _instance;
        }
    }
    #endregion

    #region custom methods

    void Start()
    {
        dspStats = new List<float>();

        // Kept so one-shots are placed at the camera's position at call time. Start throws if no
        // camera is tagged as main.
        cameraTransform = Camera.main.transform;

        // check if the current car is scifi car, and disable tireScrreech and brake
        if (GameInfo.CurrentVehicle is FreakData.ScifiCar)
            disableTireSounds = true;

        // Assets must be resolved before LoadMusic and LoadSFX run below, because those methods
        // create the event instances from these fields.
        MIN_RPM = GameInfo.CurrentVehicle.MinRpm;
        MAX_RPM = GameInfo.CurrentVehicle.MaxRpm;
        engineSoundInstance = Resources.Load<FMODAsset>( GameInfo.CurrentVehicle.EngineSoundPath);
        ambientEffectInstance = Resources.Load<FMODAsset>(GameInfo.CurrentEpisodeData.AmbientPath);
        

        if (musicInstance == null)
        {
            // Boss battles use the episode's boss track instead of its normal music path.
            if (!GameInfo.BossBattle)
                musicInstance = Resources.Load<FMODAsset>(GameInfo.CurrentEpisodeData.MusicPath);
            else
                musicInstance = Resources.Load<FMODAsset>(GameInfo.CurrentEpisodeData.BossMusicPath);
        }

        if (tireScreechEffect == null)
        {
            // The surface asset is picked by exact string comparison with the episode's path. A
            // path matching neither string leaves tireScreechInstance unassigned.
            if (GameInfo.CurrentEpisodeData.TireEffectPath == "Sounds/FX/tyres_screeching")
            {
                tireScreechInstance = AsphaltScreech;
            }else if (GameInfo.CurrentEpisodeData.TireEffectPath == "Sounds/FX/suti_gravel")
            {
                tireScreechInstance = GravelScreech;
            }
        }

        if (brakeEffect == null)
        {
            // Same exact-match choice for the brake loop. Any other path leaves
            // brakeEffectInstance unassigned.
            if (GameInfo.CurrentEpisodeData.BrakeEffectPath == "Sounds/FX/jarrutus_asfaltti")
            {
                brakeEffectInstance = AsphaltBrake;
            }
            else if (GameInfo.CurrentEpisodeData.BrakeEffectPath == "Sounds/FX/jarrutus_gravel")
            {
                brakeEffectInstance = GravelBrake;
            }
        }

        // Music is created before the effects. The delayed BugFix call keeps FixedUpdate idle for
        // the first 0.25 seconds.
        LoadMusic();
        LoadSFX();
        Invoke("BugFix", 0.25f);
    }

    //======================================================
    private void OnDisable()
    {
        // Loops are stopped immediately before release so they do not keep sounding. Music alone
        // uses ALLOWFADEOUT so it can fade.
        if (engine != null)
        {
            engine.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            engine.release();
        }
        if (ambientEffect != null)
        {
            ambientEffect.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            ambientEffect.release();
        }
        if (music != null)
        {
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            music.release();
        }

        if (tireScreechEffect != null)
        {
            tireScreechEffect.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            tireScreechEffect.release();
        }
        if (brakeEffect != null)
        {
            brakeEffect.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            brakeEffect.release();
        }

        // The short hit, pickup and UI effects are released without a stop call.
        if (headHit != null)
        {
            headHit.release();
        }
        if (bodyHit != null)
        {
            bodyHit.release();
        }

        if (tireHit != null)
        {
            tireHit.release();
        }

        if (coinPickupSmall != null)
        {
            coinPickupSmall.release();
        }
        if (coinPickupLarge != null)
        {
            coinPickupLarge.release();
        }

        if (pauseEffect != null)
        {
            pauseEffect.release();
        }

        if (airScoreEffect != null)
        {
            airScoreEffect.release();
        }

        if (clickEffect != null)
        {
            clickEffect.release();
        }

        if (swooshEffect != null)
        {
            swooshEffect.release();
        }

        if (chingEffect != null)
        {
            chingEffect.release();
        }

        if (explodeEffect != null)
        {
            explodeEffect.release();
        }

        if (explodeLaugh != null)
        {
            explodeLaugh.release();
        }

        if (victoryStar != null)
        {
            victoryStar.release();
        }

        if (victoryFanfare != null)
        {
            victoryFanfare.release();
        }

        if (victoryWindow != null)
        {
            victoryWindow.release();
        }

        if (boardClank != null)
        {
            boardClank.release();
        }

        if (flipSound != null)
        {
            flipSound.release();
        }

        // The result mixes and the slurb are stopped immediately, like the loops.
        if (victoryMix != null)
        {
            victoryMix.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            victoryMix.release();
        }

        if (failMix != null)
        {
            failMix.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            failMix.release();
        }

        if (explodeMix != null)
        {
            explodeMix.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            explodeMix.release();
        }

        if(redBullSlurb != null)
        {
            redBullSlurb.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            redBullSlurb.release();
        }
    }
    //======================================================

    void FixedUpdate()
    {
        if (ready)
        {
   
            // Queries FMOD's CPU, buffer, bank and advanced-settings data, but only DSP usage and
            // the bank count are shown.
            if (DSPUsage.gameObject.activeSelf)
            {
                StringBuilder s = new StringBuilder();
                FMOD.Studio.CPU_USAGE cpuUsage = new FMOD.Studio.CPU_USAGE();
                FMOD.Studio.BUFFER_USAGE bufferUsage = new FMOD.Studio.BUFFER_USAGE();
                int totalBanks;
                FMOD.Studio.ADVANCEDSETTINGS settings = new FMOD.Studio.ADVANCEDSETTINGS();

                FMOD_StudioSystem.instance.System.getCPUUsage(out cpuUsage);
                FMOD_StudioSystem.instance.System.getBufferUsage(out bufferUsage);
                FMOD_StudioSystem.instance.System.getBankCount(out totalBanks);
                FMOD_StudioSystem.instance.System.getAdvancedSettings(out settings);

                dspStats.Add(cpuUsage.dspUsage);


                float total = 0;
                foreach (var item in dspStats)
                {
                    total += item;

                }
                // Average over all samples so far; for example, samples 10, 20 and 30 give 20.
                // Count is at least one because a sample is added just above.
                dspAverage = total / dspStats.Count;


                s.AppendLine("DSP usage: " + cpuUsage.dspUsage.ToString() + " %");
                s.AppendLine("Average: " + dspAverage.ToString() + " %");
                s.AppendLine("Banks loaded: " + totalBanks.ToString());

                DSPUsage.text = s.ToString();
            }


            if (GameInfo.SFXEnabled)
            {
                if (!disableTireSounds)
                {
                    // Edge detection: the loop is unpaused only when CarInfo starts screeching and
                    // paused only when it stops, not on every step.
                    if (CarInfo.isScreeching == true && isScreeching == false)
                    {
                        isScreeching = true;
                        PlayTireScreech();
                    }
                    else if (CarInfo.isScreeching == false && isScreeching == true)
                    {
                        isScreeching = false;
                        StopTireScreech();
                    }

                    if (CarInfo.isBraking == true && isBraking == false)
                    {
                        isBraking = true;
                        PlayBrakeEffect();
                    }
                    else if (CarInfo.isBraking == false && isBraking == true)
                    {
                        isBraking = false;
                        StopBrakeEffect();
                    }

                    // Mathf.Lerp clamps its factor to 0..1, so the screech fades as speed rises to
                    // a quarter of top speed. For example, MaxSpeed 40 and Speed 5 give 5 / 10 =
                    // 0.5 and volume 0.5, and any speed of 10 or more gives silence.
                    tireScreechEffect.setVolume(Mathf.Lerp(1, 0, CarInfo.Speed / (CarInfo.MaxSpeed * 0.25f)));
                }

                // Unity's SmoothStep clamps t to 0..1 and eases it as 3t² − 2t³. For example, RPM
                // ratio 0.8 and speed ratio 0.5 give t = 0.8 − 0.325 = 0.475, eased to about
                // 0.4625. With a range of 1000 to 6000 that is about 3313.
                currentRPM = Mathf.SmoothStep(MIN_RPM, MAX_RPM, Mathf.Abs(CarInfo.RPM / CarInfo.MaxRPM - ((CarInfo.Speed / CarInfo.MaxSpeed) * 0.65f)));
                engineRPM.setValue(currentRPM);

                if (CarInfo.isAir)
                {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so these
                    // timers advance in physics steps.
                    tireTimer += Time.deltaTime;

                    // Grows by 0.75 per second while airborne. The clamp applies only once the
                    // value has passed 1.25, so it can overshoot by one step. With a 0.02 s step
                    // it gains 0.015 per step and reaches 1.25 after about 1.67 seconds.
                    if (boosterTimer < 0.25f)
                    {
                        boosterTimer += Time.deltaTime * 0.75f;
                    }
                    else if (boosterTimer > 1.25f)
                    {
                        boosterTimer = 1.25f;
                    }
                    else
                    {
                        boosterTimer += Time.deltaTime * 0.75f;
                    }

                    // Excitement is boosterTimer minus 0.25, so it starts near −0.25 and tops out
                    // at about 1.
                    ambientEXCITEMENT.setValue(boosterTimer - 0.25f);
                }
                else
                {

                    // Only landings after more than half a second in the air play the tire hit;
                    // every landing starts the next jump's count from zero.
                    if (tireTimer > 0.5f)
                    {
                        // Passes 0.75 times the airtime; for example, 1.2 seconds aloft gives 0.9.
                        PlayTireHitEffect(tireTimer * 0.75f);
                    }
                    tireTimer = 0;

                    // After landing, the build-up falls by 0.5 per second, so from 1.25 it takes
                    // two seconds to reach 0.25. Below that it snaps to 0 without updating the
                    // parameter, which keeps its last value.
                    if (boosterTimer > 0.25f)
                    {
                        boosterTimer -= Time.deltaTime * 0.5f;
                        ambientEXCITEMENT.setValue(boosterTimer - 0.25f);
                    }
                    else
                    {
                        boosterTimer = 0;
                    }
                }
            }



        }

    }


    private void LoadSFX()
    {

        // The engine instance is created only once; later calls reuse it.
        if (engine == null)
            engine = FMOD_StudioSystem.instance.GetEvent(engineSoundInstance);

        // FixedUpdate writes engineRPM on every step through this handle.
        engine.getParameter("RPM", out engineRPM);

        headHit = FMOD_StudioSystem.instance.GetEvent(HeadHit);
        headHit.getParameter("intensity", out headHitINTENSITY);

        bodyHit = FMOD_StudioSystem.instance.GetEvent(BodyHit);
        bodyHit.getParameter("intensity", out bodyHitINTENSITY);
        // Starts at full intensity. PlayBodyHitEffect overrides the body intensity on each call.
        bodyHitINTENSITY.setValue(1);

        tireHit = FMOD_StudioSystem.instance.GetEvent(TireHit);
        tireHit.getParameter("intensity", out tireHitINTENSITY);
        tireHitINTENSITY.setValue(1);

        ambientEffect = FMOD_StudioSystem.instance.GetEvent(ambientEffectInstance);
         
        airScoreEffect = FMOD_StudioSystem.instance.GetEvent(AirScoreEffect);
        airScoreEffect.getParameter("pitch", out airScorePITCH);
        clickEffect = FMOD_StudioSystem.instance.GetEvent(ClickSound);
        swooshEffect = FMOD_StudioSystem.instance.GetEvent(SwooshEffect);
        chingEffect = FMOD_StudioSystem.instance.GetEvent(ChingEffect);
        
        // Built from the surface assets chosen in Start.
        tireScreechEffect = FMOD_StudioSystem.instance.GetEvent(tireScreechInstance);
        brakeEffect = FMOD_StudioSystem.instance.GetEvent(brakeEffectInstance);


        explodeEffect = FMOD_StudioSystem.instance.GetEvent(Explode);
        explodeLaugh = FMOD_StudioSystem.instance.GetEvent(ExplodeLaugh);
		victoryStar = FMOD_StudioSystem.instance.GetEvent(VictoryStar);
		victoryWindow = FMOD_StudioSystem.instance.GetEvent(VictoryWindow);
        victoryFanfare = FMOD_StudioSystem.instance.GetEvent(VictoryFanfare);

        victoryMix = FMOD_StudioSystem.instance.GetEvent(VictoryMix);
        failMix = FMOD_StudioSystem.instance.GetEvent(FailMix);
        explodeMix = FMOD_StudioSystem.instance.GetEvent(ExplodeMix);

        redBullSlurb = FMOD_StudioSystem.instance.GetEvent(RedBullSlurb);

        // With effects on, the screech and brake loops start and are paused at once, so
        // PlayTireScreech and PlayBrakeEffect only need to unpause them. With effects off, only
        // engine and ambient are started and then paused, which leaves them resumable through
        // setPaused.
        if (GameInfo.SFXEnabled)
        {
            engine.start();

            tireScreechEffect.start();
            tireScreechEffect.setPaused(true);

            brakeEffect.start();
            brakeEffect.setPaused(true);

            ambientEffect.start();
        }
        else
        {
            engine.start();
            ambientEffect.start();

            engine.setPaused(true);
            ambientEffect.setPaused(true);
        }

        // The excitement parameter comes from the ambient event in ambientEffect, whose asset is the
        // episode's ambient path.
        ambientEffect.getParameter("excitement", out ambientEXCITEMENT);


        coinPickupSmall = FMOD_StudioSystem.instance.GetEvent(CoinPickupSmall);
        coinPickupLarge = FMOD_StudioSystem.instance.GetEvent(CoinPickupLarge);

        pauseEffect = FMOD_StudioSystem.instance.GetEvent(PauseEffect);
        flipSound = FMOD_StudioSystem.instance.GetEvent(FlipSound);
        boardClank = FMOD_StudioSystem.instance.GetEvent(BoardClank);
    }

    /// <summary>
    /// Music is always started. When music is disabled it is paused at once, so it can later be
    /// resumed by setPaused instead of being restarted.
    /// </summary>
    private void LoadMusic()
    {
        if (music == null)
            music = FMOD_StudioSystem.instance.GetEvent(musicInstance);

        if (GameInfo.MusicEnabled)
            music.start();
        else
        {
            music.start();
            music.setPaused(true);
            
        }
    }

    /// <summary>
    /// Re-applies the current music setting: paused when music is disabled, playing otherwise.
    /// </summary>
    private void StopMusic()
    {
        if (music != null)
        {
            music.setPaused(!GameInfo.MusicEnabled);
        }
    }

    /// <summary>
    /// Re-applies the effects setting to the engine loop only.
    /// </summary>
    private void StopSFX()
    {
        if (engine != null)
        {
            engine.setPaused(!GameInfo.SFXEnabled);
        }
    }

    public void TogglePause(bool pause)
    {
        // Pausing silences music, engine and ambient whatever the settings. Screech and brake go
        // through their Stop methods, which do nothing when effects are disabled.
        if (pause == true)
        {
            music.setPaused(pause);
            engine.setPaused(pause);
            ambientEffect.setPaused(pause);

            StopTireScreech();
            StopBrakeEffect();
        }
        else
        {
            // Resuming restores each loop according to its own setting instead of unpausing all of
            // them.
            music.setPaused(!GameInfo.MusicEnabled);
            engine.setPaused(!GameInfo.SFXEnabled);
            ambientEffect.setPaused(!GameInfo.SFXEnabled);
            // The next step unpauses the screech and brake loops again if they still sound.
            isScreeching = isBraking = false;
        }
    }

    public void PlayHeadHitEffect(float value)
    {
        if (GameInfo.SFXEnabled)
        {

            headHitINTENSITY.setValue(1);
            headHit.start();
        }
    }

    /// <summary>
    /// Intensity is updated on every call, but the event starts only when it is not already
    /// PLAYING, so rapid hits adjust the running sound instead of restarting it.
    /// </summary>
    public void PlayBodyHitEffect(float value)
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD.Studio.PLAYBACK_STATE state;
            bodyHit.getPlaybackState(out state);

            bodyHitINTENSITY.setValue(value);

            if (state != FMOD.Studio.PLAYBACK_STATE.PLAYING)
            {
                bodyHit.start();
            }
        }
    }

    public void PlayTireHitEffect(float value)
    {
        if (GameInfo.SFXEnabled)
        {
            tireHit.start();
        }
    }

    public void PlayCountDownTick(int index)
    {
        if (GameInfo.SFXEnabled)
        {
            // Plays at the camera position at call time. An index outside the array throws
            // IndexOutOfRangeException.
            FMOD_StudioSystem.instance.PlayOneShot(CountdownTicks[index], cameraTransform.position);
        }
    }

    public void PlayCoinPickupEffect(int value)
    {


        if (GameInfo.SFXEnabled) 
        {
            // Only values 5 and 25 use the small sound, and only 100 and 500 the large one; any
            // other value plays nothing. A sound still playing, sustaining or stopping is cut and
            // restarted, so each pickup is heard from its start.
            if (value == 5 || value == 25)
            {
                FMOD.Studio.PLAYBACK_STATE state;

                coinPickupSmall.getPlaybackState(out state);

                if (state == FMOD.Studio.PLAYBACK_STATE.PLAYING || state == FMOD.Studio.PLAYBACK_STATE.SUSTAINING || state == FMOD.Studio.PLAYBACK_STATE.STOPPING)
                {
                    coinPickupSmall.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                    coinPickupSmall.start();
                }
                else
                {
                    coinPickupSmall.start();
                }
            }
            else if (value == 100 || value == 500)
            {
                FMOD.Studio.PLAYBACK_STATE state;

                coinPickupLarge.getPlaybackState(out state);

                if (state == FMOD.Studio.PLAYBACK_STATE.PLAYING || state == FMOD.Studio.PLAYBACK_STATE.SUSTAINING || state == FMOD.Studio.PLAYBACK_STATE.STOPPING)
                {
                    coinPickupLarge.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                    coinPickupLarge.start();
                }
                else
                {
                    coinPickupLarge.start();
                }
            }
        }
    }

    public void PlayAirScoreEffect(float value)
    {
        // Also skipped while the game is paused, as the flip sound is.
        if (GameInfo.SFXEnabled && !GameManager.IsPaused)
        {
            airScorePITCH.setValue(value);

            airScoreEffect.start();
        }
    }

    public void PlayFlipScoreEffect()
    {
        if (GameInfo.SFXEnabled && !GameManager.IsPaused)
        {
            flipSound.start();
        }
    }

    public void PlayPauseEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            pauseEffect.start();
        }
    }

    /// <summary>
    /// Lowers music, ambient and engine to 0.2 regardless of the settings.
    /// </summary>
    public void SetBossDialogueVolume()
    {
        music.setVolume(0.2f);
        ambientEffect.setVolume(0.2f);
        engine.setVolume(0.2f);
    }

    /// <summary>
    /// Fires a fresh one-shot rather than the clickEffect instance created in LoadSFX. Ching and
    /// swoosh below work the same way.
    /// </summary>
    public void PlayClick()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(ClickSound, cameraTransform.position);
        }
    }

    public void PlayChing()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(ChingEffect, cameraTransform.position);
        }
    }

    public void PlaySwoosh()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(SwooshEffect, cameraTransform.position);
        }
    }

    /// <summary>
    /// These only pause or unpause the loops started in LoadSFX. With effects disabled those loops
    /// were never started.
    /// </summary>
    public void PlayTireScreech()
    {
        if (GameInfo.SFXEnabled)
        {
            tireScreechEffect.setPaused(false);
        }
    }

    public void PlayBrakeEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            brakeEffect.setPaused(false);
        }
    }

    public void StopTireScreech()
    {
        if (GameInfo.SFXEnabled)
        {
            tireScreechEffect.setPaused(true);
        }
    }

    public void StopBrakeEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            brakeEffect.setPaused(true);
        }
    }

    public void PlayExplode(bool laugh = true)
    {
        if (GameInfo.SFXEnabled)
        {
            if (laugh)
            {
                explodeLaugh.start();
            }
            else
            {
                explodeEffect.start();
            }
        }
    }

    /// <summary>
    /// Starts only when not PLAYING, so a clank is never restarted while it sounds.
    /// </summary>
    public void PlayBoardClank()
    {

        if (GameInfo.SFXEnabled)
        {
            FMOD.Studio.PLAYBACK_STATE state;

            boardClank.getPlaybackState(out state);

            if (state != FMOD.Studio.PLAYBACK_STATE.PLAYING)
            {
                boardClank.start();
            }
        }
    }

    public void PlayMetalBoardClank()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(MetalBoardClank, cameraTransform.position);
        }
    }

    public void PlayStarHit()
    {
        if (GameInfo.SFXEnabled)
        {
            victoryStar.start();
        }
    }

    public void PlayVictoryWindow()
    {
        if (GameInfo.SFXEnabled)
        {
            victoryWindow.start();
        }
    }

    /// <summary>
    /// Starts the victory mix and fanfare and lets the music fade out. The window sound follows one
    /// second later through Invoke, which finds WindowSound by name, so renaming that method
    /// silently drops the sound.
    /// </summary>
    public void PlayFanfare(bool windowEffect)
    {
        if (GameInfo.SFXEnabled)
        {
            victoryMix.start();
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            victoryFanfare.start();

            if (windowEffect)
            {
                Invoke("WindowSound", 1);
            }
        }
    }

    /// <summary>
    /// Unlike most play methods, these two are not gated by SFXEnabled.
    /// </summary>
    public void PlayExplodeMix()
    {
        explodeMix.start();
    }

    public void PlayFail()
    {
        failMix.start();
    }

    void WindowSound()
    {
        PlayVictoryWindow();
    }

    public void FadeOutMusic()
    {
        // Lowers the music by 0.1 per frame, reaching zero in about ten frames.
        StartCoroutine(FadeOut(0.1f, music));
    }

    public void PlayRedBullSlurb()
    {
        if (GameInfo.SFXEnabled)
        {
            redBullSlurb.start();
        }
    }

    public void PlayLaceIsOn()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(LaceIsOn, cameraTransform.position);
        }
    }

    public void PlayYouSuckl()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(YouSuckl, cameraTransform.position);
        }
    }

    public void PlayDestructableEffect()
    {
        if (GameInfo.SFXEnabled)
        {
        }
    }

    #endregion

    #region coroutines

    /// <summary>
    /// Runs one decrement per frame until fader reaches zero or below. A null instance ends the
    /// coroutine at once.
    /// </summary>
    IEnumerator FadeOut(float speed, FMOD.Studio.EventInstance sound)
    {
        if (sound != null)
        {
            float fader = 1;

            while (fader  > 0)
            {
                fader -= speed;
                sound.setVolume(fader);
                yield return null;
            }
        }
    }

    #endregion

    /// <summary>
    /// Invoked by name from Start after 0.25 seconds. It marks the manager ready so FixedUpdate
    /// begins driving the sounds.
    /// </summary>
    void BugFix()
    {
        ready = true;
    }
}
