/*
 * Runs a persistent curtain and loading overlay that survives scene loads and drives an animator
 * through idle, open and closed states. Awake shows the loading indicator, and ten seconds later
 * it reveals the play button if player progression is ready and no connection attempt has been
 * flagged. Toggle switches between states: the first call from idle opens the curtain, and three
 * seconds later the play button gives way to tips. After that, calls alternate between closing and
 * opening. Closing shows a random tip and, on the spin wheel window, the side masks.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurtainPanel : MonoBehaviour 
{
    #region Variables
    private static CurtainPanel _instance;
    public static CurtainPanel instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CurtainPanel>();
            }
            return _instance;
        }
    }
    // PRIVATE CONSTANT VARIABLES
    
    private const string OPEN = "Open";
    private const string CLOSE = "Close";
    private const string IDLE = "Idle";
    // PUBLIC VARIABLES

    public GameObject sideMaskLeft;
    public GameObject sideMaskRight;

    public Animator CurtainAnimation;
    public GameObject PlayButton;
    public GameObject Mask;
    public GameObject LoadingIndicator;

    public GameObject BottomRight;
    public GameObject OptionPanel;

    public GameObject Tips;
    public List<GameObject> tipTexts;

    private int currentShowTipTextIndex;
    // PRIVATE VARIABLES

    private string currentState = IDLE;
    #endregion

    #region Properties
    /// <summary>
    /// Static, so the flag is shared by every instance; TimeOutConnection reads it when the timeout
    /// fires.
    /// </summary>
    public static bool TriedConnection
    {
        get;
        set;
    }

    #endregion //Properties



    #region MonoBehaviour Methods
	
    private void Awake() 
    {
        DontDestroyOnLoad(gameObject);
        // Invoke counts scaled time, so a zero timeScale delays the timeout.
        Invoke("TimeOutConnection", 10f);
        ToggleLoadingIndicator(true);
    }
    
    #endregion //MonoBehaviour Methods
    #region Curtain Methods

    public void Idle()
    {
        CurtainAnimation.Play(IDLE);
    }

    public void Close()
    {
        tipTexts[currentShowTipTextIndex].SetActive(false);
        // Random.Range with ints excludes its upper bound, so with four tips it yields 0 to 3 and
        // the Mathf.Min clamp never lowers it; the tip list must be non-empty.
        currentShowTipTextIndex = Mathf.Min(tipTexts.Count - 1, UnityEngine.Random.Range(0, tipTexts.Count));
        tipTexts[currentShowTipTextIndex].SetActive(true);

        CurtainAnimation.SetTrigger("close");
        currentState = CLOSE;
        Mask.SetActive(true);

        if (GameInfo.CurrentWindow == Enums.Window.SpinWheel)
        {
            sideMaskLeft.SetActive(true);
            sideMaskRight.SetActive(true);
        }
    }

    public void Open()
    {
        Time.timeScale = 1;
        CurtainAnimation.SetTrigger("open");
        currentState = OPEN;
        Mask.SetActive(false);

        if (GameInfo.CurrentWindow == Enums.Window.SpinWheel)
        {
            sideMaskLeft.SetActive(false);
            sideMaskRight.SetActive(false);
        }

    }

    /// <summary>
    /// currentState changes only in Open and Close; Idle() plays the idle clip without resetting
    /// it, so the IDLE branch runs only on the first call.
    /// </summary>
    public void Toggle()
    {
        switch (currentState)
        {
            case IDLE:
                {
                    if (Mask != null)
                    {
                        Mask.SetActive(false);
                    }
                    Invoke("DestroyButtons", 3f);
                    Open();

                    break;
                }

            case OPEN:
                {
                    Close();

                    break;
                }

            case CLOSE:
                {
                    Open();

                    break;
                }
        }
    }

    public void ShowButtons()
    {
        PlayButton.SetActive(true);
    }

    public void DestroyButtons()
    {
        if (PlayButton != null)
        {
            PlayButton.SetActive(false);
        }

        Tips.SetActive(true);
    }

    public void ToggleLoadingIndicator(bool value)
    {
        // These null checks also cover objects removed by destoryUseless, since Unity's == treats
        // destroyed objects as null.
        if (value)
        {
            if (LoadingIndicator != null)
            {
                LoadingIndicator.SetActive(true);
            }

            if (PlayButton != null)
            {
                PlayButton.SetActive(false);
            }
        }
        else
        {
            if (LoadingIndicator != null)
            {
                LoadingIndicator.SetActive(false);
            }

            if (PlayButton != null)
            {
                PlayButton.SetActive(true);
            }
        }
    }

    private void TimeOutConnection()
    {
        if (PlayerProgression.Initialized && !TriedConnection)
        {
            ToggleLoadingIndicator(false);
        }
    }

    public void destoryUseless()
    {
        Destroy(LoadingIndicator);
        Destroy(BottomRight);
        Destroy(OptionPanel);
    }

    #endregion //Curtain Methods
}
