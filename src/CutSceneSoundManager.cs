/*
 * Plays cut-scene music through FMOD Studio. It chooses one event per episode and, for every
 * episode but the prologue, a pre-scene or after-scene variant taken from GameInfo. LoadMusic
 * stops and releases any previous event before fetching the new one, and StartMusic simply
 * reloads. Pause state follows GameInfo.MusicEnabled: disabled music is still started but held
 * paused, so TogglePause can resume it later. The held event is released when a new one loads or
 * when the component is disabled.
 */
using UnityEngine;

public class CutSceneSoundManager : MonoBehaviour
{
    private static CutSceneSoundManager _instance;

    // Prologue
    public FMODAsset PrologueMusic;

    // Hillbilly
    public FMODAsset HillbillyPreMusic;
    public FMODAsset HillbillyMusic;

    // Ghetto
    public FMODAsset GhettoPreMusic;
    public FMODAsset GhettoMusic;

    // Sci-Fi
    public FMODAsset ScifiPreMusic;
    public FMODAsset ScifiMusic;

    // Communism
    public FMODAsset CommunismPreMusic;
    public FMODAsset CommunismMusic;

    // Escobar
    public FMODAsset EscobarPreMusic;
    public FMODAsset EscobarMusic;

    // NorvaVel
    public FMODAsset NorvaVelPreMusic;
    public FMODAsset NorvaVelMusic;

    /// <summary>
    /// The one event this manager currently owns; StopMusic, TogglePause and OnDisable all act on
    /// it.
    /// </summary>
    FMOD.Studio.EventInstance music;

    /* SINGLETON */
    public static CutSceneSoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CutSceneSoundManager>();
            }
            return _instance;
        }
    }

    #region "UNITY SCRIPTs"

    /// <summary>
    /// Lets the music fade out rather than cut, then releases it.
    /// </summary>
    void OnDisable()
    {
        if (music != null)
        {
            music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            music.release();
        }
    }

    #endregion

    #region "OTHER METHODS"

    /**
     * Sets music to correct episode music
     */

    public void LoadMusic()
    {
        // An earlier event is stopped and released before the new one is fetched.
        if (music != null)
        {
            music.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            music.release();
        }

        // The prologue ignores GameInfo.CutScene and always uses one event.
        switch (GameInfo.CurrentEpisodeData.Code)
        {
            case Enums.Episode.Prologue:
                music = FMOD_StudioSystem.instance.GetEvent(PrologueMusic);
                break;
            case Enums.Episode.Hillbilly:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyMusic);
                        break;
                }
                break;
            case Enums.Episode.Ghetto:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(GhettoPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(GhettoMusic);
                        break;
                }
                break;
            case Enums.Episode.Scifi:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(ScifiPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(ScifiMusic);
                        break;
                }
                break;
            case Enums.Episode.Communism:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(CommunismPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(CommunismMusic);
                        break;
                }
                break;
            case Enums.Episode.Escobar:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(EscobarPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(EscobarMusic);
                        break;
                }
                break;
            case Enums.Episode.NorvaVel:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(NorvaVelPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(NorvaVelMusic);
                        break;
                }
                break;
            // Any episode not listed falls back to the Hillbilly events.
            default:
                switch (GameInfo.CutScene)
                {
                    case Enums.CutScene.PreScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyPreMusic);
                        break;
                    case Enums.CutScene.AfterScene:
                        music = FMOD_StudioSystem.instance.GetEvent(HillbillyMusic);
                        break;
                }
                break;

        }


        // Starting and immediately pausing keeps the event ready, so TogglePause(false) can resume
        // it once music is enabled.
        if (GameInfo.MusicEnabled)
        {
            music.start();
        }
        else
        {
            music.start();
            music.setPaused(true);
        }

    }

    /**
     * Stops music from playing
     */
    public void StopMusic()
    {

        // Stops at once without release; the event is released when new music loads or in
        // OnDisable.
        music.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }

    /** 
     * Pauses or continues to play music
     * 
     * @param    pause    True if given music is paused, false if music should continue playing
     */

    public void TogglePause(bool pause)
    {
        // Pausing always pauses, but resuming unpauses only when music is enabled. A resume
        // request with music turned off keeps it paused.
        if (pause)
        {
            music.setPaused(pause);
        }
        else
        {
            music.setPaused(!GameInfo.MusicEnabled);
        }
    }

    /**
     * Restart the music
     */
    public void StartMusic()
    {
        // Reloads from the start rather than resuming: the current event is stopped and released,
        // and a fresh one is fetched.
        LoadMusic();
    }

    #endregion
}
