/*
 * Plays a timed comic-strip cut scene. PlayScene reads the episode and cut-scene kind from
 * GameInfo, assigns background and character sprites to the strip objects, hides them all, then
 * schedules each strip to appear with Invoke. Non-prologue episodes show three strips taken from
 * either their Start or Win arrays. The prologue shows all six strips and runs the StartSlide
 * coroutine between the third and fourth to move CutsceneContainer left. Every run also schedules
 * EndScene, which picks the next scene, closes the curtain if PlayScene opened it, and loads
 * PreloaderScene 0.75 s later; curtainOpen is the state that keeps those two curtain toggles
 * paired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneManager : MonoBehaviour
{

    #region Variables
    /// <summary>
    /// Read only in Awake, and only when PlayerProgression is not initialized; otherwise the
    /// episode already held in GameInfo decides which branch PlayScene takes.
    /// </summary>
    public Enums.Episode Episode;
    /// <summary>
    /// Also copied into GameInfo only by Awake's uninitialized branch. PlayScene compares the
    /// GameInfo value with Start, and any other value selects the Win arrays.
    /// </summary>
    public Enums.CutScene CutScene;
    /// <summary>
    /// PlayScene indexes this array from 0 to 5 once it is non-null and non-empty. When it is used
    /// it must therefore hold at least six sprites, one background for each strip.
    /// </summary>
    public Sprite[] PrologueStrips;
    /// <summary>
    /// Looked up by the current character's enum value cast to int, not by matching characterID.
    /// Element order must therefore follow the Enums.Character numbering, and each entry needs six
    /// Start sprites and six Start positions.
    /// </summary>
    public CharacterImages[] PrologueCharacterStrips;

    /// <summary>
    /// Only the null and empty check on the Start array guards this episode's branch. Once it
    /// passes, both the Start and Win arrays are indexed 0 to 2, depending on GameInfo.CutScene.
    /// The same holds for the other episode groups below.
    /// </summary>
    public Sprite[] HillbillyStartStrips;
    public Sprite[] HillbillyWinStrips;
    /// <summary>
    /// Indexed by character int like PrologueCharacterStrips. Each entry needs three sprites and
    /// three positions in both its Start and Win lists.
    /// </summary>
    public CharacterImages[] HillbillyCharacterStrips;

    public Sprite[] GhettoStartStrips;
    public Sprite[] GhettoWinStrips;
    public CharacterImages[] GhettoCharacterStrips;

    public Sprite[] ScifiStartStrips;
    public Sprite[] ScifiWinStrips;
    public CharacterImages[] ScifiCharacterStrips;

    public Sprite[] CommunismStartStrips;
    public Sprite[] CommunismWinStrips;
    public CharacterImages[] CommunismCharacterStrips;

    public Sprite[] EscobarStartStrips;
    public Sprite[] EscobarWinStrips;
    public CharacterImages[] EscobarCharacterStrips;

    public Sprite[] NorvaVelStartStrips;
    public Sprite[] NorvaVelWinStrips;
    public CharacterImages[] NorvaVelCharacterStrips;

    /// <summary>
    /// Each strip object must have children named "Image" and "Character Image", and each needs a
    /// SpriteRenderer. PlayScene finds them by those exact names and fails with a null reference if
    /// one is missing. The fourth to sixth strips are filled only by the prologue branch.
    /// </summary>
    public GameObject FirstStrip;
    public GameObject SecondStrip;
    public GameObject ThirdStrip;
    public GameObject FourthStrip;
    public GameObject FifthStrip;
    public GameObject SixthStrip;

    /// <summary>
    /// Moved only by StartSlide, which eases its world position toward (-15, 0) during the
    /// prologue.
    /// </summary>
    public GameObject CutsceneContainer;
    /// <summary>
    /// No shown method reads or writes this static field.
    /// </summary>
    public static bool WinStrip = false;

    /// <summary>
    /// Set when PlayScene toggles the curtain and checked by EndScene. CurtainPanel.Toggle flips
    /// state, so the curtain is toggled closed only if this component toggled it open. Nothing
    /// shown resets the flag to false, so later PlayScene calls do not toggle the curtain again.
    /// </summary>
    bool curtainOpen;

    /// <summary>
    /// Carries SmoothDamp's current velocity from one frame to the next. StartSlide passes it by
    /// ref on each iteration, and it is never reset.
    /// </summary>
    private Vector2 slideVelocity;

    /// <summary>
    /// Prologue schedule in seconds after PlayScene, in this order: strips one to three, the slide,
    /// then strips four to six. For example, index 3 (5.5) starts the slide 2.5 s after the third
    /// strip. Index 6 (9) plus 3 s gives EndScene at 12 s.
    /// </summary>
    float[] prologueInterval = { 1, 2, 3, 5.5F, 6.5F, 7.5F, 9 };

    /// <summary>
    /// Schedule for the three strips of a non-prologue scene, at 1 s, 2.5 s and 3.5 s. EndScene
    /// then runs at 3.5 + 3 = 6.5 s, and the preloader loads at 7.25 s.
    /// </summary>
    float[] bossInterval = { 1, 2.5F, 3.5F };

    /// <summary>
    /// Serializable so the Inspector can fill the per-character lists. Start and Win lists are read
    /// in parallel: sprite i goes with position i on strip i.
    /// </summary>
    [System.Serializable]
    public class CharacterImages
    {
        /// <summary>
        /// PlayScene never reads this field; entries are found by their array index instead.
        /// </summary>
        public Enums.Character characterID;
        public List<Sprite> StartCharacterStrips = new List<Sprite>();
        public List<Sprite> WinCharacterStrips = new List<Sprite>();
        /// <summary>
        /// Assigned as localPosition of the "Character Image" child, so each value is relative to
        /// its strip object.
        /// </summary>
        public List<Vector3> StartCharacterPosition = new List<Vector3>();
        public List<Vector3> WinCharacterPosition = new List<Vector3>();
    }
    #endregion

    #region MonoBehaviour
    /// <summary>
    /// Awake runs before Start. GameInfo is therefore seeded from the Inspector fields before
    /// PlayScene reads it, but only when PlayerProgression is not yet initialized.
    /// </summary>
    void Awake()
    {
        if (!PlayerProgression.Initialized)
        {
            GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Episode);
            GameInfo.CutScene = CutScene;
        }
        // Runs on every Awake, whichever branch was taken above.
        Translatable.Init();
    }

    // Use this for initialization
    void Start()
    {
        PlayScene();
    }

    /// <summary>
    /// Public so it can be run again after Start. Each call rebuilds the sprites, hides every strip
    /// and reschedules the whole timeline from time zero.
    /// </summary>
    public void PlayScene()
    {
        // Cancels every pending Invoke on this component so a repeated call does not leave an
        // older timeline running. A StartSlide coroutine that is already running is not stopped by
        // this.
        CancelInvoke();

        // The enum value becomes the array index for every CharacterStrips lookup below. A
        // character whose value is beyond an array's length throws IndexOutOfRangeException.
        int currentCharID = (int)GameInfo.CurrentCharacter.ID;

        // Any episode code without a case here assigns no sprites. The strips are still hidden and
        // scheduled below with whatever sprites they already hold.
        switch (GameInfo.CurrentEpisodeData.Code)
        {
            case Enums.Episode.Prologue:
                // If the prologue array is null or empty, the strips keep their existing sprites,
                // but the six-strip timeline still runs.
                if (PrologueStrips != null && PrologueStrips.Length > 0)
                {
                    // Only the prologue fills all six strips. There is no Start/Win choice here,
                    // and only the Start character data is used.
                    FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = PrologueStrips[0];
                    SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = PrologueStrips[1];
                    ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = PrologueStrips[2];
                    FourthStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = PrologueStrips[3];
                    FifthStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = PrologueStrips[4];
                    SixthStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = PrologueStrips[5];

                    //First Strip
                    FirstStrip.transform.FindChild("Character Image").localPosition = PrologueCharacterStrips[currentCharID].StartCharacterPosition[0];
                    // The position is applied before the sprite. Both go to the same "Character
                    // Image" child, which is looked up by name on each line.
                    FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = PrologueCharacterStrips[currentCharID].StartCharacterStrips[0];

                    //2Nd Strip
                    SecondStrip.transform.FindChild("Character Image").localPosition = PrologueCharacterStrips[currentCharID].StartCharacterPosition[1];
                    SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = PrologueCharacterStrips[currentCharID].StartCharacterStrips[1];

                    //3rd Strip
                    ThirdStrip.transform.FindChild("Character Image").localPosition = PrologueCharacterStrips[currentCharID].StartCharacterPosition[2];
                    ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = PrologueCharacterStrips[currentCharID].StartCharacterStrips[2];

                    //4th Strip
                    FourthStrip.transform.FindChild("Character Image").localPosition = PrologueCharacterStrips[currentCharID].StartCharacterPosition[3];
                    FourthStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = PrologueCharacterStrips[currentCharID].StartCharacterStrips[3];

                    //5th Strip
                    FifthStrip.transform.FindChild("Character Image").localPosition = PrologueCharacterStrips[currentCharID].StartCharacterPosition[4];
                    FifthStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = PrologueCharacterStrips[currentCharID].StartCharacterStrips[4];

                    //6th Strip
                    SixthStrip.transform.FindChild("Character Image").localPosition = PrologueCharacterStrips[currentCharID].StartCharacterPosition[5];
                    SixthStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = PrologueCharacterStrips[currentCharID].StartCharacterStrips[5];
                }
                break;
            case Enums.Episode.Hillbilly:

                // Only the Start array is checked here. HillbillyWinStrips and the Win lists are
                // indexed without their own check when the scene is not Start.
                if (HillbillyStartStrips != null && HillbillyStartStrips.Length > 0)
                {
                    // Start uses the Start arrays; any other CutScene value, including PreScene,
                    // falls to the Win arrays below.
                    if (GameInfo.CutScene == Enums.CutScene.Start)
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = HillbillyStartStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = HillbillyStartStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = HillbillyStartStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = HillbillyCharacterStrips[currentCharID].StartCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = HillbillyCharacterStrips[currentCharID].StartCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = HillbillyCharacterStrips[currentCharID].StartCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = HillbillyCharacterStrips[currentCharID].StartCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = HillbillyCharacterStrips[currentCharID].StartCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = HillbillyCharacterStrips[currentCharID].StartCharacterStrips[2];
                    }
                    else
                    {
                        // Win branch: same three-strip layout, with backgrounds from the Win array
                        // and overlays from WinCharacterStrips and WinCharacterPosition.
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = HillbillyWinStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = HillbillyWinStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = HillbillyWinStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = HillbillyCharacterStrips[currentCharID].WinCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = HillbillyCharacterStrips[currentCharID].WinCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = HillbillyCharacterStrips[currentCharID].WinCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = HillbillyCharacterStrips[currentCharID].WinCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = HillbillyCharacterStrips[currentCharID].WinCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = HillbillyCharacterStrips[currentCharID].WinCharacterStrips[2];
                    }
                }
                break;
            case Enums.Episode.Ghetto:

                // Same pattern as Hillbilly: the Start array gates the branch, and CutScene
                // chooses the Start or Win data for three strips.
                if (GhettoStartStrips != null && GhettoStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.Start)
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = GhettoStartStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = GhettoStartStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = GhettoStartStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = GhettoCharacterStrips[currentCharID].StartCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = GhettoCharacterStrips[currentCharID].StartCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = GhettoCharacterStrips[currentCharID].StartCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = GhettoCharacterStrips[currentCharID].StartCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = GhettoCharacterStrips[currentCharID].StartCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = GhettoCharacterStrips[currentCharID].StartCharacterStrips[2];
                    }
                    else
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = GhettoWinStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = GhettoWinStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = GhettoWinStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = GhettoCharacterStrips[currentCharID].WinCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = GhettoCharacterStrips[currentCharID].WinCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = GhettoCharacterStrips[currentCharID].WinCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = GhettoCharacterStrips[currentCharID].WinCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = GhettoCharacterStrips[currentCharID].WinCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = GhettoCharacterStrips[currentCharID].WinCharacterStrips[2];
                    }
                }
                break;
            case Enums.Episode.Scifi:

                // Same three-strip Start/Win selection as the previous episodes.
                if (ScifiStartStrips != null && ScifiStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.Start)
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = ScifiStartStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = ScifiStartStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = ScifiStartStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = ScifiCharacterStrips[currentCharID].StartCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = ScifiCharacterStrips[currentCharID].StartCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = ScifiCharacterStrips[currentCharID].StartCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = ScifiCharacterStrips[currentCharID].StartCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = ScifiCharacterStrips[currentCharID].StartCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = ScifiCharacterStrips[currentCharID].StartCharacterStrips[2];
                    }
                    else
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = ScifiWinStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = ScifiWinStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = ScifiWinStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = ScifiCharacterStrips[currentCharID].WinCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = ScifiCharacterStrips[currentCharID].WinCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = ScifiCharacterStrips[currentCharID].WinCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = ScifiCharacterStrips[currentCharID].WinCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = ScifiCharacterStrips[currentCharID].WinCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = ScifiCharacterStrips[currentCharID].WinCharacterStrips[2];
                    }
                }
                break;
            case Enums.Episode.Communism:

                // Same three-strip Start/Win selection as the previous episodes.
                if (CommunismStartStrips != null && CommunismStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.Start)
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = CommunismStartStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = CommunismStartStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = CommunismStartStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = CommunismCharacterStrips[currentCharID].StartCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = CommunismCharacterStrips[currentCharID].StartCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = CommunismCharacterStrips[currentCharID].StartCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = CommunismCharacterStrips[currentCharID].StartCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = CommunismCharacterStrips[currentCharID].StartCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = CommunismCharacterStrips[currentCharID].StartCharacterStrips[2];
                    }
                    else
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = CommunismWinStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = CommunismWinStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = CommunismWinStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = CommunismCharacterStrips[currentCharID].WinCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = CommunismCharacterStrips[currentCharID].WinCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = CommunismCharacterStrips[currentCharID].WinCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = CommunismCharacterStrips[currentCharID].WinCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = CommunismCharacterStrips[currentCharID].WinCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = CommunismCharacterStrips[currentCharID].WinCharacterStrips[2];
                    }
                }
                break;
            case Enums.Episode.Escobar:

                // Same three-strip Start/Win selection as the previous episodes.
                if (EscobarStartStrips != null && EscobarStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.Start)
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = EscobarStartStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = EscobarStartStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = EscobarStartStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = EscobarCharacterStrips[currentCharID].StartCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = EscobarCharacterStrips[currentCharID].StartCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = EscobarCharacterStrips[currentCharID].StartCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = EscobarCharacterStrips[currentCharID].StartCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = EscobarCharacterStrips[currentCharID].StartCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = EscobarCharacterStrips[currentCharID].StartCharacterStrips[2];
                    }
                    else
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = EscobarWinStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = EscobarWinStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = EscobarWinStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = EscobarCharacterStrips[currentCharID].WinCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = EscobarCharacterStrips[currentCharID].WinCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = EscobarCharacterStrips[currentCharID].WinCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = EscobarCharacterStrips[currentCharID].WinCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = EscobarCharacterStrips[currentCharID].WinCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = EscobarCharacterStrips[currentCharID].WinCharacterStrips[2];
                    }
                }
                break;
            case Enums.Episode.NorvaVel:

                // Same three-strip Start/Win selection as the previous episodes.
                if (NorvaVelStartStrips != null && NorvaVelStartStrips.Length > 0)
                {
                    if (GameInfo.CutScene == Enums.CutScene.Start)
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = NorvaVelStartStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = NorvaVelStartStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = NorvaVelStartStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = NorvaVelCharacterStrips[currentCharID].StartCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = NorvaVelCharacterStrips[currentCharID].StartCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = NorvaVelCharacterStrips[currentCharID].StartCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = NorvaVelCharacterStrips[currentCharID].StartCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = NorvaVelCharacterStrips[currentCharID].StartCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = NorvaVelCharacterStrips[currentCharID].StartCharacterStrips[2];
                    }
                    else
                    {
                        FirstStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = NorvaVelWinStrips[0];
                        SecondStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = NorvaVelWinStrips[1];
                        ThirdStrip.transform.FindChild("Image").GetComponent<SpriteRenderer>().sprite = NorvaVelWinStrips[2];

                        //First Strip
                        FirstStrip.transform.FindChild("Character Image").localPosition = NorvaVelCharacterStrips[currentCharID].WinCharacterPosition[0];
                        FirstStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = NorvaVelCharacterStrips[currentCharID].WinCharacterStrips[0];

                        //2Nd Strip
                        SecondStrip.transform.FindChild("Character Image").localPosition = NorvaVelCharacterStrips[currentCharID].WinCharacterPosition[1];
                        SecondStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = NorvaVelCharacterStrips[currentCharID].WinCharacterStrips[1];

                        //3rd Strip
                        ThirdStrip.transform.FindChild("Character Image").localPosition = NorvaVelCharacterStrips[currentCharID].WinCharacterPosition[2];
                        ThirdStrip.transform.FindChild("Character Image").GetComponent<SpriteRenderer>().sprite = NorvaVelCharacterStrips[currentCharID].WinCharacterStrips[2];
                    }
                }
                break;
        }

        // Every strip is hidden after its sprites are set, so none appears before its scheduled
        // Show call. In non-prologue scenes the fourth to sixth strips stay hidden for the whole
        // scene.
        FirstStrip.SetActive(false);
        SecondStrip.SetActive(false);
        ThirdStrip.SetActive(false);
        FourthStrip.SetActive(false);
        FifthStrip.SetActive(false);
        SixthStrip.SetActive(false);

        // The curtain is opened only when progression is initialized and this component has not
        // already opened it. A scene started with uninitialized progression never toggles the
        // curtain, and EndScene then skips closing it.
        if (PlayerProgression.Initialized && !curtainOpen)
        {
            CurtainPanel.instance.Toggle();
            curtainOpen = true;
        }

        // Any non-prologue episode uses the three-step boss schedule. Only the prologue gets the
        // six-strip schedule with a slide.
        if (GameInfo.CurrentEpisodeData.Code != Enums.Episode.Prologue)
        {
            // Method names are passed as strings to Invoke, so renaming a Show method silently
            // breaks its scheduling.
            Invoke("ShowFirstStrip", bossInterval[0]);
            Invoke("ShowSecondStrip", bossInterval[1]);
            Invoke("ShowThirdStrip", bossInterval[2]);
        }
        else
        {
            Invoke("ShowFirstStrip", prologueInterval[0]);
            Invoke("ShowSecondStrip", prologueInterval[1]);
            Invoke("ShowThirdStrip", prologueInterval[2]);
            // At 5.5 s the first three strips are visible, and the container starts sliding to x =
            // -15. Strips four to six, shown at 6.5, 7.5 and 9 s, presumably sit in the area that
            // slides into view.
            Invoke("SlideAway", prologueInterval[3]);
            Invoke("ShowFourthStrip", prologueInterval[4]);
            Invoke("ShowFifthStrip", prologueInterval[5]);
            Invoke("ShowSixthStrip", prologueInterval[6]);
        }
        // The scene ends three seconds after its last panel.
        Invoke("EndScene", (GameInfo.CurrentEpisodeData.Code != Enums.Episode.Prologue ? bossInterval[2] : prologueInterval[6]) + 3f);
    }

    /// <summary>
    /// Music starts together with the first strip, at 1 s on either schedule, not when PlayScene
    /// runs.
    /// </summary>
    void ShowFirstStrip()
    {
        CutSceneSoundManager.instance.StartMusic();
        FirstStrip.SetActive(true);
    }

    /// <summary>
    /// Strips two to six only activate their object; the sprites were already assigned in
    /// PlayScene.
    /// </summary>
    void ShowSecondStrip()
    {
        SecondStrip.SetActive(true);
    }

    void ShowThirdStrip()
    {
        ThirdStrip.SetActive(true);
    }

    void ShowFourthStrip()
    {
        FourthStrip.SetActive(true);
    }

    void ShowFifthStrip()
    {
        FifthStrip.SetActive(true);
    }

    void ShowSixthStrip()
    {
        SixthStrip.SetActive(true);
    }

    /// <summary>
    /// A boss pre-scene goes on to its race; every other cut scene goes back to the menu, with the
    /// boss race over. Both go through the PreloaderScene behind the closed curtain.
    /// </summary>
    void EndScene()
    {
        // BossBattle stays true only if it was already true and this is a PreScene cut scene. For
        // example, BossBattle true with CutScene Start becomes false, so the next scene is the
        // menu.
        GameInfo.BossBattle = GameInfo.BossBattle && GameInfo.CutScene == Enums.CutScene.PreScene;
        // NextScene is only set here; loading PreloaderScene below is the step that moves on.
        GameInfo.NextScene = GameInfo.BossBattle ? Enums.Scene.Game : Enums.Scene.Menu;
        // Toggles the curtain closed only when PlayScene opened it, keeping the two toggles
        // paired.
        if (curtainOpen)
            CurtainPanel.instance.Toggle();
        // The scene load waits 0.75 s after the curtain toggle instead of happening in the same
        // frame.
        Invoke("LoadPreloader", 0.75f);
    }

    /// <summary>
    /// Loads PreloaderScene by name with Application.LoadLevel, which replaces the current scene
    /// and destroys this component with it.
    /// </summary>
    void LoadPreloader()
    {
        Application.LoadLevel("PreloaderScene");
    }

    /// <summary>
    /// Wrapper that exists so the coroutine can be started by a string-based Invoke from the
    /// prologue schedule.
    /// </summary>
    void SlideAway()
    {
        StartCoroutine(StartSlide());
    }

    /// <summary>
    /// Each frame moves the container one SmoothDamp step toward (-15, 0) with a 0.2 s smooth time.
    /// It yields until the end of that frame and stops once x is no longer above -15.
    /// </summary>
    public IEnumerator StartSlide()
    {
        // Only x is checked. y is also eased toward 0 on the way, but it does not decide when the
        // loop ends.
        while (CutsceneContainer.transform.position.x > -15)
        {
            // The Vector2 result is converted to a Vector3 with z = 0, so the container's z is set
            // to zero on the first step.
            CutsceneContainer.transform.position = Vector2.SmoothDamp(CutsceneContainer.transform.position, new Vector2(-15, 0), ref slideVelocity, 0.2F);
            // Yielding WaitForEndOfFrame gives exactly one movement step per rendered frame.
            yield return new WaitForEndOfFrame();
        }
    }

    void OnDisable()
    {
        
    }
    #endregion
}
