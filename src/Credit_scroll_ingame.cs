/*
 * Builds a horizontal, swipeable list of gem purchase entries from the current in-app purchase
 * handler and keeps it snapped to fixed points. Init filters the purchasable items, then setItems
 * fills existing children of ScrollContainer in order and clones the last child for any extra
 * items. Each frame Update does one of three things: it drags the container by the touch's
 * world-space x delta, lets the leftover delta decay, or eases the container so a snap point
 * reaches world x = 0. Drag flags and pointer positions live in shared GameEvents fields, written
 * both here and by the mouse handlers. A second camera renders the list, clipped to the drag
 * area's on-screen rectangle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Credit_scroll_ingame : MonoBehaviour 
{
    private static Credit_scroll_ingame _instance;
    /// <summary>
    /// Lazily looks up an active instance in the scene and caches it; it stays null when none
    /// exists and searches again on each access until one is found.
    /// </summary>
    public static Credit_scroll_ingame instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Credit_scroll_ingame>();
            }
            return _instance;
        }
    }

    #region Vars

    public ScrollMode mode;

    public GameObject ScrollContainer;

    protected List<GameObject> snapPoints;
    protected GameObject closestSnapPoint;

    /// <summary>
    /// World-space x distance moved in the latest drag frame; after release it decays toward zero,
    /// and once below 0.01 the list starts snapping.
    /// </summary>
    protected float translation;
    protected Transform ScrollTransform;
    protected Vector3 velocity;
    protected Vector3 startPosition;

    /// <summary>
    /// True when Init found no GEM items; Update then returns at once and setItems only shows the
    /// out-of-order notice.
    /// </summary>
    private bool purchaseEmpty = true;


    List<PurchaseItem> purchaseItems;
    Vector3 itemPosition;

    public GameObject ItemEntry;
    public Camera gui_camera;
    public Camera scrollCamera;
    BoxCollider2D DragArea;
    #endregion

    #region Methods

    private void Start() 
    {
        ScrollTransform = ScrollContainer.transform;
        // OnEnable runs before Start in Unity, so on first activation Init has already run once
        // with startPosition at zero; this pass records the container's real position and
        // rebuilds, now reusing the entries the first pass cloned.
        startPosition = ScrollTransform.transform.position;
        snapPoints = new List<GameObject>();

        Init();
    }

    void OnEnable()
    {
        DragArea = transform.FindChild("Bunding Box").GetComponent<BoxCollider2D>();
        scrollCamera.gameObject.SetActive(true);
        // The scroll camera first renders only layer 12; the coroutine adds layer 5 one second
        // later, counted in scaled time.
        scrollCamera.GetComponent<Camera>().cullingMask = 1 << 12;
        StartCoroutine(SetScrollCameraMask());
        Init();
    }
    IEnumerator SetScrollCameraMask()
    {
        yield return new WaitForSeconds(1f);
        scrollCamera.GetComponent<Camera>().cullingMask = (1 << 12) | (1 << 5);
    }

    void OnDisable()
    {
        if(scrollCamera != null)
            scrollCamera.gameObject.SetActive(false);
    }

    public void Init()
    {
        // Each rebuild starts in Button mode, where Update eases back to the stored target instead
        // of searching for the nearest snap point.
        mode = ScrollMode.Button;

        purchaseItems = new List<PurchaseItem>();
        snapPoints = new List<GameObject>();

        // Returning here leaves purchaseEmpty at its previous value and the item and snap lists
        // empty.
        if (GameInfo.CurrentIapHandler == null)
        {
            Debug.Log("GameInfo.CurrentIapHandler == NULL");
            return;
        }

        foreach (PurchaseItem item in GameInfo.CurrentIapHandler.PurchasableItems)
        {
            if (item.Type.Equals("GEM"))
                purchaseItems.Add(item);
        }
            purchaseEmpty = purchaseItems == null || !(purchaseItems.Count > 0);

        itemPosition = new Vector3(-4.25f, 0, -1);//四格顯示

        // Only y is reset; Update pins the container's y and z to this value while snapping, e.g.
        // a container starting at (3, 1.5, 2) is held at y 0, z 2.
        startPosition = new Vector3(startPosition.x, 0, startPosition.z);
        setItems();
        
    }

    private void setItems()
    {
        if (purchaseEmpty)
        {
            Debug.Log("purchaseItems == null");
            transform.FindChild("Out Of Order").gameObject.SetActive(true);
            return;
        }

        transform.FindChild("Out Of Order").gameObject.SetActive(false);


        foreach (PurchaseItem item in purchaseItems)
        {
            GameObject entry;
            // Entries are matched to container children by this index; reused children keep their
            // scene position, which becomes the base for the next clone.
            int itemIndex = purchaseItems.IndexOf(item);
            if (itemIndex < ScrollContainer.transform.childCount)
            {
                entry = ScrollContainer.transform.GetChild(itemIndex).gameObject;
                itemPosition = entry.transform.position;
            }
            else 
            {
                // Extra entries copy the current last child, so with four children and six items
                // the clones sit 2.8 and 5.6 units to the right of child 3.
                entry = GameObject.Instantiate(ScrollContainer.transform.GetChild(ScrollContainer.transform.childCount - 1).gameObject) as GameObject;
                itemPosition += new Vector3(2.8f, 0, 0);//四格顯示
                entry.transform.parent = ScrollContainer.transform;
                entry.transform.position = itemPosition;

            }
            
            entry.SetActive(true);
            entry.name = item.Name;

            // The price text is the raw price followed by the translation found under "Common."
            // plus the currency code.
            string priceString = item.Price.ToString() +Translatable.GetTranslation( "Common." + item.Currency);

            entry.transform.FindChild("Credit Price Text").GetComponent<Translatable>().SetText(priceString);

            entry.transform.FindChild("Credit Amount Text").GetComponent<TextMesh>().text = item.Value.ToString();
            entry.GetComponent<InGameButton>().Parameter = (int)item.Value;

            if (item.OnSale)
            {
                entry.transform.FindChild("Best Value Text").gameObject.SetActive(true);
                string onSaleString = Translatable.GetTranslation("Shop.OnSale", item.Discount.ToString());

                entry.transform.FindChild("Best Value Text").GetComponent<Translatable>().SetText(onSaleString);
            }

            // The first two entries get no snap point, so snapPoints[0] belongs to the third entry
            // and is the initial Button-mode target.
            if (itemIndex <2)
                continue;

            snapPoints.Add(entry.transform.FindChild("snap point shop").gameObject);
        }

        closestSnapPoint = snapPoints[0];

    }

    private void Update() 
    {
        if (purchaseEmpty)
        {
            return;
        }

        // Dragging applies when either scroll flag is set and the first touch has just begun or
        // moved.
        if ((GameEvents.IsScrolling && Input.touchCount > 0 && (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)) ||
            (GameEvents.IsHorizontalScrolling && Input.touchCount > 0 && (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)))
        {
            Vector2 touch = Input.GetTouch(0).position;
            OnStartMoving();
            GameEvents.MouseWP = gui_camera.ScreenToWorldPoint(touch);
            // Delta is the world x change since the previous frame's stored point.
            translation = GameEvents.MouseWP.x - GameEvents.OldMouseWP.x;
            closestSnapPoint = null;
            ScrollTransform.Translate(Vector2.right * translation);
            GameEvents.OldMouseWP = GameEvents.MouseWP;
        }
        else if (Mathf.Abs(translation) < 0.01f)
        {
            if (mode == ScrollMode.Scroll)
            {
                // In Scroll mode the target is recomputed every frame; in Button mode the earlier
                // target is kept.
                closestSnapPoint = GetClosestSnapPoint();
            }

            // Snap points sit inside entries parented to the container, so container position
            // minus snap position is where the snap point lands at the origin, e.g. container x 5
            // with snap point at x 1.2 eases toward x 3.8 over about 0.1 s.
            Vector3 toPosition = Vector3.SmoothDamp(ScrollTransform.position, ScrollTransform.position - closestSnapPoint.transform.position, ref velocity, .1f);
            toPosition.y = startPosition.y;
            toPosition.z = startPosition.z;
            ScrollTransform.transform.position = toPosition;
        }
        else
        {
            // Leftover motion shrinks by deltaTime each frame, e.g. 0.5 at 60 frames per second
            // drops about 0.017 a frame and reaches the snap threshold in roughly 29 frames.
            if (translation < 0)
            {
                translation += Time.deltaTime;
            }
            else if (translation > 0)
            {
                translation -= Time.deltaTime;
            }

            // Once the first snap point is right of x = 0 or the last is left of it, motion stops,
            // so snapping takes over next frame.
            if (snapPoints[0].transform.position.x > 0 || snapPoints[snapPoints.Count - 1].transform.position.x < 0)
            {
                translation = 0;
            }
            ScrollTransform.Translate(Vector2.right * translation);
        }

        // The drag area's world bounds are converted to the GUI camera's viewport so the scroll
        // camera draws only inside that rectangle.
        Vector3 min = gui_camera.WorldToViewportPoint(DragArea.bounds.min);
        Vector3 max = gui_camera.WorldToViewportPoint(DragArea.bounds.max);
        scrollCamera.rect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }

    public void OnStartMoving()
    {
        mode = ScrollMode.Scroll;
    }

    /// <summary>
    /// Unity calls this only when this object has a collider; seeding OldMouseWP with the current
    /// point makes the first drag delta zero.
    /// </summary>
    private void OnMouseDown()
    {
        GameEvents.IsHorizontalScrolling = true;
        Vector2 touch = Input.mousePosition;
        GameEvents.MouseWP = gui_camera.ScreenToWorldPoint(touch);
        GameEvents.OldMouseWP = GameEvents.MouseWP;
        closestSnapPoint = null;
    }

    private void OnMouseUp()
    {
        GameEvents.IsHorizontalScrolling = false;
        closestSnapPoint = null;
    }

    /// <summary>
    /// Measures x and y only; on ties the first snap point wins, and an empty list yields null.
    /// </summary>
    protected GameObject GetClosestSnapPoint()
    {
        GameObject closest = null;
        float shortestDistance = Mathf.Infinity;

        foreach (GameObject snap in snapPoints)
        {
            float distance = Vector2.Distance(snap.transform.position, Vector2.zero);

            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                closest = snap;
            }
        }

        return closest;
    }

    #endregion

    #region Enums
    public enum ScrollMode
    {
        Scroll,
        Button
    }

    #endregion


}
