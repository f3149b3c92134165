/*
 * Runs the driving tutorial as a state machine in tutorialState: 0 waits, 1 asks for gas, 2 and 3
 * ask for brake or gas during a spin, 4 asks for boost and 5 for spring. Start hides the rest of
 * the UI and slides the gas pedal in after two seconds; the other steps begin when their public
 * Show or Slide methods are called. Each step that waits for a tap places an arrow and a spotlight
 * prefab and stops time, and Update ends the step when the matching collider is tapped. Disabling
 * the component resets tutorial items and progression.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour 
{
	public GameObject arrow;
	public GameObject spin;
    /// <summary>
    /// -1 for the brake step and 1 for the gas step; decides which way Update steps the collected
    /// animations.
    /// </summary>
    private int spinDirection;
    /// <summary>
    /// Unscaled time when the gas-spin step began, used to time the arrow's half-second sweep.
    /// </summary>
    private float arrowStartTime;

    private int tutorialState;

    private static TutorialManager _instance;
    public Camera GUICamera;

    public Transform GasPedal;
    public Transform SpeedoMeter;
    public Transform BrakePedal;
    public Transform BoostPedal;
    private GameObject TutorialSpotlight;
    public Transform SpringPedal;

    public int BoostShots = 3;
    public int SpringShots = 3;

    public static TutorialManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<TutorialManager>();
            }
            return _instance;
        }
    }

    private float lastRealTime;
    /// <summary>
    /// The AnimationStates that Update advances by hand; refilled whenever a step shows the arrow.
    /// </summary>
    private ArrayList states = new ArrayList();

    void Start ()
	{
        // The token stack and the bars are switched off, so only the pedals being taught are
        // visible.
        GameObject.Find("Reusable Token Stack").SetActive(false);
        UIManagerGame.instance.HideTopBar();
        UIManagerGame.instance.HideBottomBar();

        GameObject.FindObjectOfType<StatsCounter>().enabled = false;
        // Invoke counts scaled time, so the two-second delay stretches or stops with
        // Time.timeScale.
        Invoke("ShowGas", 2f);

        arrow.SetActive(false);
        spin.SetActive(false);
        tutorialState = 0;
	}

	void Update () 
	{
        // Taps are read only while a step is waiting, on a frame where mouse button 0 goes down
        // and at least one touch exists.
        if (tutorialState != 0 && Input.GetMouseButtonDown(0))
        {
            Touch[] touches = Input.touches;
            if (touches.Length > 0)
            {
                for (var i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved ||
                        Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        // A zero-direction ray picks the collider under the touch point in GUI
                        // camera space; the collider's name selects the step.
                        RaycastHit2D hit = Physics2D.Raycast(GUICamera.ScreenToWorldPoint(touches[i].position), Vector2.zero);
                        if (hit.collider != null)
                        {
                            // Each branch also requires its own state, so a tap on the wrong pedal
                            // does nothing.
                            if (hit.collider.name == "Break" && tutorialState == 2)
                            {
                                GasPedal.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                                HideSpin();
                                HalfTime();
                                HideArrow();
                                tutorialState = 0;
                                if (TutorialSpotlight != null)
                                    Destroy(TutorialSpotlight);
                            }

                            if (hit.collider.name == "Gas")
                            {
                                if (tutorialState == 1)
                                {
                                    // State 1 set Time.timeScale to 0 directly, so writing 1
                                    // resumes play at once.
                                    Time.timeScale = 1;
                                    tutorialState = 0;
                                    HideArrow();
                                    if (TutorialSpotlight != null)
                                        Destroy(TutorialSpotlight);
                                }

                                // A gas tap ending the spin step restores the brake pedal colour,
                                // normal time and the gravity lowered by SlideBrakePedalCoroutine.
                                if (tutorialState == 3)
                                {
                                    BrakePedal.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                                    HideSpin();
                                    HideArrow();
                                    NormalTime();
                                    ReturnGravity();
                                    tutorialState = 0;
                                    if (TutorialSpotlight != null)
                                        Destroy(TutorialSpotlight);
                                }
                            }

                            if (hit.collider.name == "Boost" && tutorialState == 4)
                            {
                                NormalTime();
                                HideArrow();
                                tutorialState = 0;
                                // Tapping the boost also fires the boost itself through
                                // GameEvents.
                                GameEvents.instance.UseBoost();
                                if (TutorialSpotlight != null)
                                    Destroy(TutorialSpotlight);
                            }

                            if (hit.collider.name == "Spring" && tutorialState == 5)
                            {
                                Time.timeScale = 1;
                                HideArrow();
                                tutorialState = 0;
                                GameEvents.instance.UseSpring();
                                if (TutorialSpotlight != null)
                                    Destroy(TutorialSpotlight);
                            }
                        }
                    }
                }
            }
        }

        if (tutorialState == 3)
        {
            // Sweeps the arrow from brake to gas over half a second of real time, e.g. after 0.25
            // s t is 0.5 and the angle is 270.
            float t = 2 * (Time.unscaledTime - arrowStartTime);
            if (t < 1)
            {
                Vector2 tutorialStartArrowPos = (Vector2)BrakePedal.position + new Vector2(2f, 2f);
                Vector2 tutorialEndArrowPos = (Vector2)GasPedal.position + new Vector2(-1.8f, 2f);
                arrow.transform.position = Vector2.Lerp(tutorialStartArrowPos, tutorialEndArrowPos, t);
                arrow.transform.localScale = Vector3.one;
                arrow.transform.eulerAngles = new Vector3(0, 0, Mathf.Lerp(225, 315, t));
            }
        }

        // Every collected state is forced to full weight and enabled, then stepped by real elapsed
        // time. Legacy animations would otherwise freeze while Time.timeScale is 0.
        if (arrow.activeSelf)
        {
            for (int i = 0; i < states.Count; i++)
            {
                AnimationState state = (AnimationState)states[i];
                state.weight = 1f;
                state.enabled = true;
                // Spin plays forward for the brake step (-1), wrapping to 0 past the clip length,
                // and backward for the gas step (1), wrapping to the clip length below 0.
                if (spinDirection == -1)
                {
                    state.speed = 1;
                    state.time += Time.realtimeSinceStartup - lastRealTime;
                    if (state.time > state.length)
                    {
                        state.time = 0;
                    }
                }
                else
                {
                    state.speed = -1;
                    state.time -= Time.realtimeSinceStartup - lastRealTime;
                    if (state.time < 0)
                    {
                        state.time = state.length;
                    }
                }
            }
            // Only refreshed while the arrow is visible, so the first frame after it reappears
            // steps the whole time it was hidden; the wrap check then sets that time back to an end.
            lastRealTime = Time.realtimeSinceStartup;
        }
    }

    private void ShowGas()
    {
        StartCoroutine(SlideGasPedalCoroutine());
    }

    private void HideSpin()
    {
        spin.SetActive(false);
    }
    private void HideArrow()
    {
        arrow.SetActive(false);
    }

    /// <summary>
    /// Slides the gas pedal up from 2.5 units below its place at 3 units per second of unscaled
    /// time, about 0.83 s. Its collider is off during the slide so it cannot be tapped early. The
    /// coroutine then freezes time and enters state 1.
    /// </summary>
    public IEnumerator SlideGasPedalCoroutine()
    {
        CircleCollider2D gasPedalCollider = GasPedal.GetComponent<CircleCollider2D>();
        gasPedalCollider.enabled = false;

        Vector3 gasPedalStartPosition = GasPedal.position;
        UIManagerGame.instance.ShowItem(GasPedal.gameObject);
        GasPedal.Translate(Vector3.down * 2.5f);
        // The last step can overshoot the start height by up to one frame's movement.
        while (GasPedal.position.y < gasPedalStartPosition.y)
        {
            GasPedal.Translate(Vector3.up * 3 * Time.unscaledDeltaTime);
            yield return new WaitForEndOfFrame();
        }

        tutorialState = 1;
        Time.timeScale = 0;

        Vector2 arrowPos = (Vector2)GasPedal.position + new Vector2(-1.8f, 2f);
        arrow.transform.position = arrowPos;
        arrow.transform.localScale = new Vector3(1, 1, 1);
        float arrowEulerZ = 315;
        arrow.transform.eulerAngles = new Vector3(0, 0, arrowEulerZ);
        arrow.SetActive(true);

        // Old states are dropped, so only the arrow's own clips are stepped.
        states.Clear();
        foreach (AnimationState state in arrow.transform.GetChild(0).animation)
        {
            states.Add(state);
        }

        gasPedalCollider.enabled = true;

        // The spotlight is kept in a field so the tap that clears the step can destroy it.
        TutorialSpotlight = Instantiate(Resources.Load("Tutorial/Tutorial Gas")) as GameObject;
        TutorialSpotlight.transform.FindChild("Spotlight").position = GasPedal.position;
        TutorialSpotlight.transform.FindChild("TipText").position = GasPedal.position;
    }

    /// <summary>
    /// Slides the brake pedal in like the gas pedal but sets no state. Gravity is lowered to -3
    /// until ReturnGravity runs after the gas-spin step.
    /// </summary>
    public IEnumerator SlideBrakePedalCoroutine()
    {
        Vector3 brakePedalStartPosition = BrakePedal.position;
        Physics2D.gravity = new Vector2(0, -3f);

        UIManagerGame.instance.ShowItem(BrakePedal.gameObject);
        BrakePedal.Translate(Vector3.down * 2.5f);
        while (BrakePedal.position.y < brakePedalStartPosition.y)
        {
            BrakePedal.Translate(Vector3.up * 3 * Time.unscaledDeltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Slides in from the left, then freezes time and waits in state 4 with the arrow mirrored on
    /// y.
    /// </summary>
    public IEnumerator SlideBoostPedalCoroutine()
    {
        Vector3 boostPedalStartPosition = BoostPedal.position;

        UIManagerGame.instance.ShowItem(BoostPedal.gameObject);
        BoostPedal.GetComponent<BoxCollider2D>().enabled = false;
        BoostPedal.gameObject.SetActive(true);

        BoostPedal.Translate(Vector3.left * 2.5f);
        while (BoostPedal.position.x < boostPedalStartPosition.x)
        {
            BoostPedal.Translate(Vector3.right * 3 * Time.unscaledDeltaTime);
            yield return new WaitForEndOfFrame();
        }

        tutorialState = 4;
        Time.timeScale = 0;

        arrow.transform.position = (Vector2)BoostPedal.position + new Vector2(2.1f, 1.5f);
        Quaternion arrowRotation = new Quaternion();
        arrowRotation.eulerAngles = new Vector3(0, 0, 225);
        arrow.transform.rotation = arrowRotation;
        arrow.transform.localScale = new Vector3(1, -1, 1);
        arrow.SetActive(true);

        states.Clear();
        foreach (AnimationState state in arrow.transform.GetChild(0).animation)
        {
            states.Add(state);
        }

        BoostPedal.GetComponent<BoxCollider2D>().enabled = true;

        TutorialSpotlight = Instantiate(Resources.Load("Tutorial/Tutorial boost")) as GameObject;
        TutorialSpotlight.transform.FindChild("Spotlight").position = BoostPedal.position;
        TutorialSpotlight.transform.FindChild("TipText").position = BoostPedal.position;
    }

    /// <summary>
    /// Slides in from 2.5 units to the right. The collider is enabled and time frozen only after
    /// the arrow is placed; then state 5 waits for the tap.
    /// </summary>
    public IEnumerator SlideSpringCoroutine()
    {
        float springPedalStartPosition_X = SpringPedal.transform.position.x;

        UIManagerGame.instance.ShowItem(SpringPedal.gameObject);
        SpringPedal.GetComponent<BoxCollider2D>().enabled = false;
        SpringPedal.gameObject.SetActive(true);

        SpringPedal.Translate(Vector3.right * 2.5f);
        while (SpringPedal.position.x > springPedalStartPosition_X)
        {
            SpringPedal.Translate(Vector3.left * 3 * Time.unscaledDeltaTime);
            yield return new WaitForEndOfFrame();
        }

        // Set arrow pos
        arrow.transform.position = SpringPedal.position
                                 + Vector3.up * 2.6f
                                 + Vector3.left * 2f;
        arrow.transform.localScale = Vector3.one;
        arrow.transform.eulerAngles = new Vector3(0, 0, -30);
        arrow.SetActive(true);

        states.Clear();
        foreach (AnimationState state in arrow.transform.GetChild(0).animation)
        {
            states.Add(state);
        }

        SpringPedal.GetComponent<BoxCollider2D>().enabled = true;
        Time.timeScale = 0;

        tutorialState = 5;

        TutorialSpotlight = Instantiate(Resources.Load("Tutorial/Tutorial Spring")) as GameObject;
        TutorialSpotlight.transform.FindChild("Spotlight").position = SpringPedal.position;
        TutorialSpotlight.transform.FindChild("TipText").position = SpringPedal.position;
    }

    /// <summary>
    /// The same slide as the gas pedal, without showing the pedal, touching its collider or
    /// changing state.
    /// </summary>
    public IEnumerator SlideDashboardCoroutine()
    {
        Vector3 gasPedalStartPosition = GasPedal.position;
        GasPedal.Translate(Vector3.down * 2.5f);
        while (GasPedal.position.y < gasPedalStartPosition.y)
        {
            GasPedal.Translate(Vector3.up * 3 * Time.unscaledDeltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// GameManager coroutines make the time change; NormalTime targets 1 and HalfTime 0.5.
    /// </summary>
    public void NormalTime()
    {
        StartCoroutine(GameManager.TimeFastener(1));
    }

    public void HalfTime()
    {
        StartCoroutine(GameManager.SetTime(0.5f));
    }

    private void ReturnGravity()
    {
        Physics2D.gravity = new Vector2(0, Constants.NORMAL_GRAVITY);
    }

    /// <summary>
    /// Waits in state 2 for a brake tap. The spin marker sits at the Dude Mouth child and its clip
    /// is stepped forward; both spin and arrow clips are collected. The gas pedal is faded and time
    /// is stopped through GameManager.
    /// </summary>
    public void ShowBrakeSpin()
    {
        tutorialState = 2;
        Vector2 arrowPos = ((Vector2)BrakePedal.position + new Vector2(1.7f, 2.3f));
        arrow.transform.position = arrowPos;
        Quaternion rotBrake = new Quaternion();
        rotBrake.eulerAngles = new Vector3(0, 0, 225);
        arrow.transform.rotation = rotBrake;
        arrow.transform.localScale = new Vector3(1, -1, 1);
        arrow.SetActive(true);

        // The spin marker and the spotlight are both centred on this point.
        Vector2 mouthPos = Car.instance.transform.FindChild("Dude(Clone)/Dude Head/Dude Mouth").position;
        spinDirection = -1;
        spin.transform.position = mouthPos;
        spin.SetActive(true);

        states.Clear();
        foreach (AnimationState state in spin.animation)
        {
            states.Add(state);
        }
        foreach (AnimationState state in arrow.transform.GetChild(0).animation)
        {
            states.Add(state);
        }

        TutorialSpotlight = Instantiate(Resources.Load("Tutorial/Tutorial Spin")) as GameObject;
        TutorialSpotlight.transform.FindChild("Spotlight").position = mouthPos;
        TutorialSpotlight.transform.FindChild("Spotlight/TextSpin").GetComponent<Translatable>().SetText("Tutorial.StartSpin", string.Empty, false);
        // The tip text goes to a fixed point right of centre here, and left of centre for the gas
        // step.
        TutorialSpotlight.transform.FindChild("TipText").position = new Vector3(2f, -1f, -5f);
        TutorialSpotlight.transform.FindChild("TipText/TextBottom").GetComponent<Translatable>().SetText("Tutorial.SpinBrake", string.Empty, false);

        GasPedal.GetComponentInChildren<SpriteRenderer>().color = Constants.FADE_COLOR;

        StartCoroutine(GameManager.TimeStop());
    }
    /// <summary>
    /// The gas counterpart of ShowBrakeSpin. It uses state 3, mirrors the spin and steps it
    /// backward, and fades the brake pedal; Update sweeps the arrow from brake to gas.
    /// </summary>
    public void ShowGasSpin()
    {
        // Starts the clock for the arrow sweep in Update.
        arrowStartTime = Time.unscaledTime;
        tutorialState = 3;
        
        Vector2 mouthPos = Car.instance.transform.FindChild("Dude(Clone)/Dude Head/Dude Mouth").position;
        spinDirection = 1;
        spin.transform.position = mouthPos;
        spin.transform.localScale = new Vector3(-1, 1, 1);
        spin.SetActive(true);
        arrow.SetActive(true);

        states.Clear();
        foreach (AnimationState state in spin.animation)
        {
            states.Add(state);
        }
        foreach (AnimationState state in arrow.transform.GetChild(0).animation)
        {
            states.Add(state);
        }

        TutorialSpotlight = Instantiate(Resources.Load("Tutorial/Tutorial Spin")) as GameObject;
        TutorialSpotlight.transform.FindChild("Spotlight").position = mouthPos;
        TutorialSpotlight.transform.FindChild("Spotlight/TextSpin").GetComponent<Translatable>().SetText("Tutorial.StopSpin", string.Empty, false);
        TutorialSpotlight.transform.FindChild("TipText").position = new Vector3(-2f, -1f, -5f);
        TutorialSpotlight.transform.FindChild("TipText/TextBottom").GetComponent<Translatable>().SetText("Tutorial.SpinGas", string.Empty, false);

        BrakePedal.GetComponentInChildren<SpriteRenderer>().color = Constants.FADE_COLOR;

        StartCoroutine(GameManager.TimeStop());
    }

    /// <summary>
    /// Ends the tutorial for good. Item flags are set for normal play, progression marks the
    /// tutorial done, and vehicle and character go back to index 0.
    /// </summary>
    void OnDisable()
    {
        GameInfo.Tutorial = false;
        GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Buy = false;
        GameInfo.GetFreakItem(Enums.FreakItem.Boost).Buy = true;
        GameInfo.GetFreakItem(Enums.FreakItem.Spring).Count = 0;
        GameInfo.GetFreakItem(Enums.FreakItem.Spring).Buy = false;

        PlayerProgression.TutorialCompleted = true;
        PlayerProgression.LastActiveVehicle = 0;
        PlayerProgression.LastActiveCharacter = 0;
        GameInfo.CurrentVehicle = PlayerProgression.Vehicles[0];
        GameInfo.CurrentCharacter = PlayerProgression.Characters[0];
    }
}
