/*
 * Scrolls the episode map sideways: a one-finger drag moves ScrollContainer by the finger's
 * world-space x change, and after release the last step keeps gliding and decays until it falls
 * under 0.05, when the nearest snap point is picked and GameInfo.CurrentEpisode is set. Map x is
 * held between -100 and 0 in both phases. Each frame the map is compared with the latest unlocked
 * checkpoint to slide a side button in or out, and clicking a side button eases the map back to
 * that checkpoint over half a second. Drag state is shared through the static MenuEvents fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The collider lets OnMouseDown and OnMouseUp fire, and these start and stop the drag.
/// </summary>
[RequireComponent(typeof (BoxCollider2D))]
public class MapScroll : MonoBehaviour {

    #region references
	public GameObject ScrollContainer;

    public Transform LeftSlideButton;
    public Transform RightSlideButton;
    #endregion

    #region local variables
    private GameObject[] snapPoints;

    private GameObject closestSnapPoint;
	/// <summary>
	/// World-space x moved in the last drag frame; after release it is reused as the glide step.
	/// </summary>
	float translation;
	float maxTranslation;

    private Transform mapTransform;
    private Transform foregroundTransform;

    private float velocity;
    private float velocity2;

    private float currentSlideTime;
    private bool timeFlag;

    private float checkPointx;
    private float mapHolderx;

    private Vector3 leftSlideFromPos;
    private Vector3 leftSlideToPos;

    private Vector3 rightSlideFromPos;
    private Vector3 rightSlideToPos;

    private string slideDirection;

    private bool leftButton;
    private bool rightButton;

    /// <summary>
    /// Local x of the latest unlocked checkpoint and of its episode holder; their sum is the map
    /// offset that brings that checkpoint to x 0.
    /// </summary>
    private float currentCheckpointx;
    private float currentEpisodex;

    #endregion

    public Sprite[] SideButtonSprites;

    // Use this for initialization
    void Start () {
        mapTransform = ScrollContainer.transform;

        snapPoints = GameObject.FindGameObjectsWithTag("snap_point");

        timeFlag = false;

        leftButton = false;
        rightButton = false;

        slideDirection = "center";
	}

    void OnEnable()
    {
        // An ID past the end of SideButtonSprites leaves the current sprites.
        int characterID = (int) GameInfo.CurrentCharacter.ID;
        if(characterID < SideButtonSprites.Length)
        {
            LeftSlideButton.GetComponent<SpriteRenderer>().sprite = SideButtonSprites[characterID];
            RightSlideButton.GetComponent<SpriteRenderer>().sprite = SideButtonSprites[characterID];
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Drag runs only while the press began on this collider, the first touch is moving and the
        // episode selector is the current window.
        if(MenuEvents.IsScrolling && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved && GameInfo.CurrentWindow == Enums.Window.EpisodeSelector) {
			Vector2 touchLocation = Input.GetTouch(0).position;
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(touchLocation);
			translation = MenuEvents.MouseWP.x - MenuEvents.OldMouseWP.x;
            closestSnapPoint = null;
            
            mapTransform.Translate(Vector2.right * translation);
            
            MenuEvents.OldMouseWP = MenuEvents.MouseWP;

            if (mapTransform.position.x > 0)
            {
                mapTransform.position = new Vector3(0, mapTransform.position.y, mapTransform.position.z);
            }
            if (mapTransform.position.x < -100)
            {
                mapTransform.position = new Vector3(-100, mapTransform.position.y, mapTransform.position.z);
            }
        }
		else if(Mathf.Abs(translation) < 0.05f){
            // At rest the nearest snap point is looked up once per stop, since the lookup also
            // writes GameInfo.CurrentEpisode.
            if (closestSnapPoint == null)
            {
                closestSnapPoint = GetClosestSnapPoint();
            }
        }
		else{
			// The step shrinks by 2 units per second, so a release step of 0.3 glides about 0.125
			// s before dropping under 0.05.
			if(translation < 0){
                translation += (Time.deltaTime * 2);
			}else if(translation > 0){
                translation -= (Time.deltaTime * 2);
			}
            // Ends the glide once the first snap point is right of the origin or the last one is
            // left of it.
            if (snapPoints[0].transform.position.x > 0 || snapPoints[snapPoints.Length - 1].transform.position.x < 0)
            {
                translation = 0;
            }
            mapTransform.Translate(Vector2.right * translation);

            if (mapTransform.position.x > 0)
            {
                mapTransform.position = new Vector3(0, mapTransform.position.y, mapTransform.position.z);
            }
            if (mapTransform.position.x < -100)
            {
                mapTransform.position = new Vector3(-100, mapTransform.position.y, mapTransform.position.z);
            }
		}

        //get current episode x location
        currentEpisodex = LatestUnlockedCheckpoint().transform.parent.localPosition.x;
        currentCheckpointx = LatestUnlockedCheckpoint().transform.localPosition.x;

        // With episode x 20 and checkpoint x 5 the limit is -35, so at map x -36 the left button
        // slides out from local x 0 to 5; the else branch slides it back once the map is above -35
        // again.
        if (mapTransform.position.x < -currentCheckpointx - 10 - currentEpisodex && !leftButton && !timeFlag)
        {
            leftButton = true;
            slideDirection = "left";
            leftSlideFromPos = new Vector3(0, 0, -9);
            leftSlideToPos = new Vector3(5, 0, -9);
            StartCoroutine(SlideButtonCoroutine(leftSlideFromPos, leftSlideToPos));
        }
        else if (mapTransform.position.x > -currentCheckpointx - 10 - currentEpisodex && leftButton && slideDirection == "left")
        {
            leftButton = false;
            timeFlag = false;
            leftSlideFromPos = new Vector3(5, 0, -9);
            leftSlideToPos = new Vector3(0, 0, -9);
            StartCoroutine(SlideButtonCoroutine(leftSlideFromPos, leftSlideToPos));
        }

        // The right button mirrors this 10 units on the other side, -25 in the same example,
        // sliding from 0 to -5.
        if(mapTransform.position.x > -currentCheckpointx + 10 - currentEpisodex && !rightButton && !timeFlag)
        {
            rightButton = true;
            slideDirection = "right";
            rightSlideFromPos = new Vector3(0, 0, -9);
            rightSlideToPos = new Vector3(-5, 0, -9);
            StartCoroutine(SlideButtonCoroutine(rightSlideFromPos, rightSlideToPos));
        }
        else if(mapTransform.position.x < -currentCheckpointx + 10 - currentEpisodex && rightButton && slideDirection == "right")
        {
            rightButton = false;
            timeFlag = false;
            rightSlideFromPos = new Vector3(-5, 0, -9);
            rightSlideToPos = new Vector3(0, 0, -9);
            StartCoroutine(SlideButtonCoroutine(rightSlideFromPos, rightSlideToPos));
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit2D = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2D.collider != null)
            {
                if (hit2D.collider.transform == LeftSlideButton || hit2D.collider.transform == RightSlideButton)
                {
                    currentSlideTime = Time.time;
                    // The target is floored at 0 so the map is never sent to a positive x.
                    checkPointx = currentCheckpointx + currentEpisodex;
                    if (checkPointx < 0)
                        checkPointx = 0;

                    mapHolderx = mapTransform.localPosition.x;
                }
            }
        }

        // Multiplying by 2 gives a half-second ease; after that fracComplete stays at 1 or more
        // and the map is left alone.
        float fracComplete = (Time.time - currentSlideTime) * 2;
        if (fracComplete < 1)
        {
            // SmoothStep eases local x from where the map stood at the click to minus the offset,
            // e.g. from -60 to -25.
            Vector3 newPos = new Vector3(Mathf.SmoothStep(mapHolderx, -checkPointx, fracComplete), mapTransform.transform.localPosition.y, mapTransform.transform.localPosition.z);
            mapTransform.transform.localPosition = newPos;
        }

    }

	void OnMouseDown(){
		// Seeding both pointer positions with the press point makes the first drag step start from
		// zero.
		MenuEvents.IsScrolling = true;
        Vector2 mousePos = Input.mousePosition;
        MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(mousePos);
		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		closestSnapPoint = null;
	}

	void OnMouseUp(){
		MenuEvents.IsScrolling = false;
        closestSnapPoint = null;
	}

	/// <summary>
	/// Keys the snap points by distance to the world origin and returns the nearest; two points at
	/// exactly the same distance make Add throw.
	/// </summary>
	GameObject GetClosestSnapPoint(){
        GameObject closestPoint = null;
        Dictionary<float, GameObject> closePointMap = new Dictionary<float, GameObject>();

        foreach (GameObject snapPoint in snapPoints)
        {
            closePointMap.Add(Vector2.Distance(snapPoint.transform.position, Vector2.zero), snapPoint);
        }

        closestPoint = closePointMap[closePointMap.Keys.Min()];
        GameInfo.CurrentEpisode = BellariaUtils.ParseNumber(closestPoint.transform.parent.gameObject.name);
        return closestPoint;
	}

    /// <summary>
    /// Lerps over one third of a second; the button moved is chosen from slideDirection on every
    /// frame, so its value during the slide decides which button ends at toPos.
    /// </summary>
    private IEnumerator SlideButtonCoroutine(Vector3 fromPos, Vector3 toPos)
    {
        float animTime = 0.0f;
        float startTime = Time.time;
        while (animTime < 1.0f)
        {
            animTime = 3 * (Time.time - startTime);
            animTime = Mathf.Clamp01(animTime);

            Vector3 currentButtonPos = Vector3.Lerp(fromPos, toPos, animTime);
            if (slideDirection == "left")
            {
                LeftSlideButton.localPosition = currentButtonPos;
            }

            if (slideDirection == "right")
            {
                RightSlideButton.localPosition = currentButtonPos;
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// Returns the map object of the last unlocked checkpoint in the last active episode holder
    /// that has one, pairing checkpoint data with holder children by index, or null if none is
    /// unlocked.
    /// </summary>
    private GameObject LatestUnlockedCheckpoint()
    {
        GameObject episodeHolder;
        GameObject latestCheckpoint = null;
        foreach (FreakData.Episode episode in PlayerProgression.Episodes)
        {
            episodeHolder = transform.FindChild(episode.MapChildPath).gameObject;
            if (episodeHolder != null && episodeHolder.activeSelf)
            {
                int i = 0;
                foreach (CheckpointData checkpoint in episode.Checkpoints)
                {
                    GameObject checkpointObject = episodeHolder.transform.GetChild(i).gameObject;
                    if (checkpoint.Unlocked)
                    {
                        latestCheckpoint = checkpointObject;
                    }
                    i++;
                }
            }
        }
        return latestCheckpoint;
    }
}
