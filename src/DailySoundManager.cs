/*
 * Plays the daily mode's music and sound effects through FMOD Studio, reached by other code
 * through the lazily found static instance. Start caches the main camera's transform and builds
 * the looping music and the reusable head-hit event. Most one-shot effects are played at the
 * camera position and only when GameInfo.SFXEnabled is set. OnDisable stops and releases the
 * music, and OnDestroy releases the head-hit event.
 */
using UnityEngine;
using System.Collections;

public class DailySoundManager : MonoBehaviour
{
    //***SFX***
    public FMODAsset CannonBoom;
    public FMODAsset DailyMusic;
    public FMODAsset Diamond_pick;
    public FMODAsset HeadHitAsset;
    public FMODAsset WindowShow;
    public FMODAsset victoryFanfareAsset;    
    public FMODAsset ButtonClick;
    public FMODAsset Rope_break;

    //***SFX***

    FMODAsset musicInstance;
    /// <summary>
    /// Created once in LoadMusic and reused by StopMusic, FadeOutMusic and OnDisable.
    /// </summary>
    FMOD.Studio.EventInstance music;

    /// <summary>
    /// A single event instance shared by every head hit, so starting it again replays that one
    /// instance rather than layering new ones.
    /// </summary>
    FMOD.Studio.EventInstance headHit;

    /// <summary>
    /// Bound to the event's "force" parameter in LoadSFX; PlayHeadHitEffect relies on Start having
    /// run first.
    /// </summary>
    FMOD.Studio.ParameterInstance headHitINTENSITY;
    FMOD.Studio.ParameterInstance victoryFanfareINTENSITY;

    FMOD.Studio.PLAYBACK_STATE state;

    FMOD.Channel channel; //init Channel - represents an FMOD core lowlevel channel for DSP signal processing		
    float dspAverage;
    bool isScreeching;

    Transform cameraTransform;

    private const float FRAME_SKIP = 5f;
    private static DailySoundManager _instance;
    /// <summary>
    /// Found on first access with FindObjectOfType and cached afterwards; it is null when no
    /// DailySoundManager exists in the scene.
    /// </summary>
    public static DailySoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<DailySoundManager>();
            }

            return _instance;
        }
    }

    void Start()
    {
        cameraTransform = Camera.main.transform;

        LoadMusic();
        LoadSFX();
    }

    void OnDisable()
    {
        if (music != null)
        {
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            music.release();
        }
    }

    void OnDestroy()
    {
        if (headHit != null)
        {
            headHit.release();
        }
    }

    void LoadSFX()
    {
        headHit = FMOD_StudioSystem.instance.GetEvent(HeadHitAsset);
        headHit.getParameter("force", out headHitINTENSITY);
    }

    /// <summary>
    /// When music is disabled the event is still started and then paused, so the instance exists
    /// and StopMusic can resume it with setPaused(false).
    /// </summary>
    void LoadMusic()
    {
        musicInstance = DailyMusic;
        if (music == null)
            music = FMOD_StudioSystem.instance.GetEvent(musicInstance);

        if (GameInfo.MusicEnabled == true)
            music.start();
        else
        {
            music.start(); music.setPaused(true);
        }
    }

    /// <summary>
    /// Pauses the music when GameInfo.MusicEnabled is false and unpauses it when true, without
    /// stopping or releasing it.
    /// </summary>
    void StopMusic()
    {
        if (music != null)
        {
            music.setPaused(!GameInfo.MusicEnabled);
        }
    }

    /// <summary>
    /// The parameter is set before start so that this hit plays at the given force.
    /// </summary>
    public void PlayHeadHitEffect(float force)
    {
        if (GameInfo.SFXEnabled)
        {
            headHitINTENSITY.setValue(force);
            headHit.start();
        }
    }

    public void PlayCannonBoom()
    {
        if (GameInfo.SFXEnabled)
            FMOD_StudioSystem.instance.PlayOneShot(CannonBoom, cameraTransform.position);
    }

    public void PlayRope()
    {
        if (GameInfo.SFXEnabled)
            FMOD_StudioSystem.instance.PlayOneShot(Rope_break, cameraTransform.position);
    }

    public void PlayButtonClick()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(ButtonClick, cameraTransform.position);
        }
    }

    public void PlayPickDiamond()
    {
        if (GameInfo.SFXEnabled)
        {
            FMOD_StudioSystem.instance.PlayOneShot(Diamond_pick, cameraTransform.position);
        }
    }

    /// <summary>
    /// Both this method and WindowSound check SFXEnabled, so the effect plays only while sound
    /// effects are on.
    /// </summary>
    public void PlayWindowShow()
    {
        if (GameInfo.SFXEnabled)
        {
            WindowSound();
        }
    }

    void WindowSound()
    {
        if (GameInfo.SFXEnabled)
            FMOD_StudioSystem.instance.PlayOneShot(WindowShow, cameraTransform.position);
    }

    public void FadeOutMusic()
    {
        StartCoroutine(FadeOut(0.1f, music));
    }

    /// <summary>
    /// Lowers the volume by speed once per frame until it reaches zero or less; at 0.1 this takes
    /// about ten frames. The event keeps playing silently, since it is neither stopped nor released
    /// here.
    /// </summary>
    IEnumerator FadeOut(float speed, FMOD.Studio.EventInstance sound)
    {
        if (sound != null)
        {
            float fader = 1f;
            while (fader > 0)
            {
                fader -= speed;
                sound.setVolume(fader);

                yield return null;
            }
        }
    }
}
