/*
 * Owns the menu's FMOD event instances. Start creates the music instance and starts it depending
 * on which window was left, then creates every sound effect, the ambience and the map mix. Play
 * methods start an effect only when GameInfo.SFXEnabled is set. Toggle and Fade methods start or
 * stop music, ambience and the map mix as settings or windows change. Update drives the ambience
 * "level" parameter from the map's horizontal position, and OnDisable stops and releases every
 * instance the class created.
 */
using UnityEngine;
using FMOD.Studio;

public class MenuSoundManager : MonoBehaviour
{

    private static MenuSoundManager _instance;

    public FMODAsset MenuMusic;
    public FMODAsset MenuAmbience;
    public FMODAsset ClickSound;
    public FMODAsset CurtainSound;
    public FMODAsset TabChangeSound;
    public FMODAsset CashRegisterSound;
    public FMODAsset UpgradeEffectSound;
    public FMODAsset Gasoline;
    public FMODAsset Splitter;
    public FMODAsset Jingle;
    public FMODAsset CheckpointJingle;
    public FMODAsset MapMix;

    /// <summary>
    /// These instances stay null until LoadMusic and LoadSFX create them; the upgrade, gasoline,
    /// splitter and both jingle Play methods start them without a null check, so LoadSFX must have
    /// run first.
    /// </summary>
    EventInstance music;
    EventInstance menuAmbience;
    EventInstance click;
    EventInstance curtain;
    EventInstance tab;
    EventInstance cashRegister;
    EventInstance upgradeEffect;
    EventInstance gasolineEffect;
    EventInstance splitterEffect;
    EventInstance jingleEffect;
    EventInstance checkpointJingleEffect;
    EventInstance mapMix;
    /// <summary>
    /// ambienceLEVEL is the ambience event's "level" parameter handle: LoadSFX fills it and Update
    /// writes to it every frame.
    /// </summary>
    ParameterInstance musicMIX;
    ParameterInstance ambienceLEVEL;

    public static MenuSoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuSoundManager>();
            }
            return _instance;
        }
    }

    void Start()
    {
        // Passes the window the player came from, so LoadMusic can decide whether music should
        // start.
        LoadMusic(GameInfo.PreviousWindow);
        LoadSFX();
    }
    void Update()
    {
        if (ambienceLEVEL != null)
        {
            // Maps the map's x position to the ambience level: x = 0 gives 0, x = -50 gives
            // Lerp(0, 5, 0.5) = 2.5, and x at -100 or beyond gives 5, because Mathf.Lerp clamps t
            // to 0..1; any positive x also gives 0.
            ambienceLEVEL.setValue(Mathf.Lerp(0, 5f, UIManagerMenu.instance.MapHolder.position.x / -100));
        }
    }

    void OnDisable()
    {
        if (music != null)
        {
            // Each instance is stopped with fade-out and then released, so FMOD frees it once it
            // stops; the null checks skip instances that were never created.
            music.stop(STOP_MODE.ALLOWFADEOUT);
            music.release();
        }
        if (menuAmbience != null)
        {
            menuAmbience.stop(STOP_MODE.ALLOWFADEOUT);
            menuAmbience.release();
        }
        if (click != null)
        {
            click.stop(STOP_MODE.ALLOWFADEOUT);
            click.release();
        }
        if (tab != null)
        {
            tab.stop(STOP_MODE.ALLOWFADEOUT);
            tab.release();
        }
        if (cashRegister != null)
        {
            cashRegister.stop(STOP_MODE.ALLOWFADEOUT);
            cashRegister.release();
        }
        if (curtain != null)
        {
            curtain.stop(STOP_MODE.ALLOWFADEOUT);
            curtain.release();
        }
        if (upgradeEffect != null)
        {
            upgradeEffect.stop(STOP_MODE.ALLOWFADEOUT);
            upgradeEffect.release();
        }
        if (gasolineEffect != null)
        {
            gasolineEffect.stop(STOP_MODE.ALLOWFADEOUT);
            gasolineEffect.release();
        }
        if (splitterEffect != null)
        {
            splitterEffect.stop(STOP_MODE.ALLOWFADEOUT);
            splitterEffect.release();
        }
        if (jingleEffect != null)
        {
            jingleEffect.stop(STOP_MODE.ALLOWFADEOUT);
            jingleEffect.release();
        }
        if (checkpointJingleEffect != null)
        {
            checkpointJingleEffect.stop(STOP_MODE.ALLOWFADEOUT);
            checkpointJingleEffect.release();
        }

        if (mapMix != null)
        {
            mapMix.stop(STOP_MODE.ALLOWFADEOUT);
            mapMix.release();
        }
    }

    void LoadSFX()
    {
        click = FMOD_StudioSystem.instance.GetEvent(ClickSound);
        curtain = FMOD_StudioSystem.instance.GetEvent(CurtainSound);
        tab = FMOD_StudioSystem.instance.GetEvent(TabChangeSound);
        cashRegister = FMOD_StudioSystem.instance.GetEvent(CashRegisterSound);
        upgradeEffect = FMOD_StudioSystem.instance.GetEvent(UpgradeEffectSound);
        gasolineEffect = FMOD_StudioSystem.instance.GetEvent(Gasoline);
        splitterEffect = FMOD_StudioSystem.instance.GetEvent(Splitter);
        jingleEffect = FMOD_StudioSystem.instance.GetEvent(Jingle);
        checkpointJingleEffect = FMOD_StudioSystem.instance.GetEvent(CheckpointJingle);

        menuAmbience = FMOD_StudioSystem.instance.GetEvent(MenuAmbience);
        menuAmbience.getParameter("level", out ambienceLEVEL);

        mapMix = FMOD_StudioSystem.instance.GetEvent(MapMix);
        // The map mix, and with effects on the jingle and ambience, start only when arriving at
        // the episode selector from the daily or game window; in every other case the map mix is
        // told to stop.
        if((GameInfo.PreviousWindow == Enums.Window.Daily || GameInfo.PreviousWindow == Enums.Window.Game) && GameInfo.CurrentWindow == Enums.Window.EpisodeSelector)
        {
            mapMix.start();
            if (GameInfo.SFXEnabled)
            {
                PlayJingle();
                menuAmbience.start();
            }
        }
        else 
        {
            mapMix.stop(STOP_MODE.ALLOWFADEOUT);
        }
    }

    /// <summary>
    /// Creates the music instance only once and reuses it on later calls; the default window
    /// applies only when a caller omits the argument.
    /// </summary>
    void LoadMusic(Enums.Window previousWindow = Enums.Window.Garage)
    {
        if (music == null)
        {
            music = FMOD_StudioSystem.instance.GetEvent(MenuMusic);   
        }
        if (GameInfo.MusicEnabled)
        {
            // Music starts unless the player came from daily or the episode selector, but arriving
            // at tuning or garage starts it regardless; e.g. previous EpisodeSelector with current
            // Garage starts it, while previous Daily with current EpisodeSelector does not.
            if ((previousWindow != Enums.Window.Daily && previousWindow != Enums.Window.EpisodeSelector) ||
                    (GameInfo.CurrentWindow == Enums.Window.Tuning || GameInfo.CurrentWindow == Enums.Window.Garage))
            {
                music.start();
            }
        }
    }

    void StopMusic()
    {
        if (music != null)
        {
            music.stop(STOP_MODE.ALLOWFADEOUT);
        }
    }

    void StopSFX()
    {
        if(menuAmbience != null)
        {
            menuAmbience.stop(STOP_MODE.ALLOWFADEOUT);
        }
    }

    /// <summary>
    /// With music enabled, this re-runs LoadMusic under the same window rule; with music disabled,
    /// it fades the current music out.
    /// </summary>
    public void ToggleMusic(Enums.Window previousWindow)
    {
        if (GameInfo.MusicEnabled)
        {
            LoadMusic(previousWindow);
        }
        else
        {
            StopMusic();
        }
    }

    /// <summary>
    /// Resuming restarts music under the window rule, using the current window as the previous one,
    /// and may restart ambience through ToggleSFX; stopping fades out both music and ambience.
    /// </summary>
    public void ToggleMusicForAD(bool play)
    {
        if (play)
        {
            if (GameInfo.MusicEnabled)
            {
                LoadMusic(GameInfo.CurrentWindow);
            }
            ToggleSFX(GameInfo.CurrentWindow);
        }
        else
        {
            StopMusic();
            StopSFX();
        }
    }

    /// <summary>
    /// With effects on, ambience restarts only when GameInfo.PreviousWindow is the episode
    /// selector; with effects off, it is faded out.
    /// </summary>
    public void ToggleSFX(Enums.Window previousWindow)
    {
        if (GameInfo.SFXEnabled)
        {
            if (GameInfo.PreviousWindow == Enums.Window.EpisodeSelector)
            {
                menuAmbience.start();
            }
        }
        else
        {
            StopSFX();
        }
    }

    /// <summary>
    /// If the instance is missing, LoadSFX first creates all effects; that call also re-evaluates
    /// the map mix and may start the jingle and ambience as a side effect.
    /// </summary>
    public void PlayClick()
    {
        if (GameInfo.SFXEnabled)
        {
            if(click != null)
            {
                 click.start();
            }
            else
            {
                LoadSFX();
                click.start();
            }
        }
    }

    public void PlayCurtain()
    {
        if (GameInfo.SFXEnabled)
        {
            if (curtain != null)
            {
                curtain.start();
            }
            else
            {
                LoadSFX();
                curtain.start();
            }
        }
    }

    public void PlayTab()
    {
        if (GameInfo.SFXEnabled)
        {
            if (tab != null)
            {
                tab.start();
            }
            else
            {
                LoadSFX();
                tab.start();
            }
        }
    }

    public void PlayCashRegister()
    {
        if (GameInfo.SFXEnabled)
        {
            if (cashRegister != null)
            {
                cashRegister.start();
            }
            else
            {
                LoadSFX();
                cashRegister.start();
            }
        }
    }

    public void PlayUpgradeEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            upgradeEffect.start();
        }
    }

    public void PlayGasolineEffect()
    {
        if (GameInfo.SFXEnabled)
        {
            gasolineEffect.start();
        }
    }

    public void PlaySplitter()
    {
        if (GameInfo.SFXEnabled)
        {
            splitterEffect.start();
        }
    }

    public void PlayJingle()
    {
        if (GameInfo.SFXEnabled)
        {
            jingleEffect.start();
        }
    }

    public void PlayCheckpointJingle()
    {
        if (GameInfo.SFXEnabled)
        {
            checkpointJingleEffect.start();
        }
    }

    /// <summary>
    /// Starts the map mix, and starts ambience only when effects are on and ambience is stopped, so
    /// ambience that is already playing is not restarted.
    /// </summary>
    public void FadeOutMusic()
    {
        mapMix.start();
        PLAYBACK_STATE state;
        menuAmbience.getPlaybackState(out state);
        if (GameInfo.SFXEnabled && state == PLAYBACK_STATE.STOPPED)
        {
            menuAmbience.start();
        }
    }

    /// <summary>
    /// Fades out the map mix, and starts music only if music is enabled and has stopped, so playing
    /// music is not restarted from the beginning.
    /// </summary>
    public void FadeInMusic()
    {
        mapMix.stop(STOP_MODE.ALLOWFADEOUT);
        PLAYBACK_STATE state;
        music.getPlaybackState(out state);
        if (GameInfo.MusicEnabled && state == PLAYBACK_STATE.STOPPED)
        {
            music.start();
        }
    }
}
