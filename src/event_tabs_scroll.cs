/*
 * Lays out one tab per enabled gift pack in a horizontal strip and steps between them with next
 * and previous arrows. OnEnable filters the tabs and the inherited snap list together, so each
 * snap's index matches its tab's. SetSnapPoint and OnStopMoving keep closestSnapPoint and the
 * arrow visibility in step, and SelectSnapPoint enlarges the chosen tab. Stepping to a tab reports
 * its Parameter through MenuEvents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Scrolling Quick Menu
/// </summary>
public class event_tabs_scroll : HorizontalScroll<event_tabs_scroll>
{
	private BoxCollider2D DragArea;

	public GameObject ScrollCamera;
	public GameObject nextButton;
	public GameObject PreviousButton;

	public float ScrollCameraSize;

	/// <summary>
	/// The delta distance for next and previous buttons
	/// </summary>
	public float DeltaDistance = 45;

	/// <summary>
	/// Number of visible tabs, fixed at each enable; it bounds the arrow index.
	/// </summary>
	private int amount;

	private List<Button> event_tabs;
	private Button[] allTabs;

	private GameObject[] allSnaps;

	// Transform of First item on list
	private Vector3 StartTransform = new Vector3(-2.5f, 0, 0);
	
	void Awake ()
	{
		allTabs = ScrollContainer.GetComponentsInChildren<Button>();
		// Each tab's first child is its snap point, so the snaps keep the tabs' order.
		allSnaps = new GameObject[allTabs.Length];
		for(int i=0; i < allTabs.Length; i++)
			allSnaps[i] = allTabs[i].transform.GetChild(0).gameObject;

	}
	
	public void OnEnable()
	{
		this.snapPoints = new List<GameObject>(allSnaps);
	
		this.event_tabs = new List<Button>(allTabs);

		Vector3 tabPosition = new Vector3(this.StartTransform.x, this.StartTransform.y);
		for(int i=0; i < event_tabs.Count; i++)
		{
			Button tab = event_tabs[i];
			GiftPack currPack = GameInfo.getGiftPack(tab.Parameter);
		
			if( currPack != null && currPack.checkEnable())//this offer should appear
			{
				tab.gameObject.SetActive(true);
				tab.transform.localPosition = tabPosition;
				// Visible tabs are placed 5 units apart from StartTransform, whatever hidden tabs
				// lie between them, so three open packs sit at x -2.5, 2.5 and 7.5.
				tabPosition += new Vector3(5, 0, 0); 
			}
			else
			{
				tab.gameObject.SetActive(false);
				event_tabs.RemoveAt(i);
				GameObject snapPoint = tab.transform.GetChild(0).gameObject;
				// Removing the hidden tab's snap keeps snapPoints aligned with event_tabs.
				snapPoints.Remove(snapPoint);
				i--;
			}
		}

		DragArea = transform.FindChild("Bunding Box").GetComponent<BoxCollider2D>();
        
        ScrollCamera.SetActive(true);
        ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(DragArea);
        ScrollCamera.GetComponent<Camera>().orthographicSize = ScrollCameraSize;
        ScrollCamera.GetComponent<Camera>().cullingMask = 4096;
		ScrollCamera.transform.position = transform.FindChild("Bunding Box").position;

		// The camera starts with one mask and switches to another after one second.
		StartCoroutine (SetScrollCameraMask ());
			
		this.mode = ScrollMode.Button;
		amount = this.snapPoints.Count;
		// With no open pack there is no tab to centre, nor one for either arrow to go to.
		if(amount == 0)
		{
			PreviousButton.SetActive(false);
			nextButton.SetActive(false);
			return;
		}

		this.closestSnapPoint = this.snapPoints[0];

		this.SelectSnapPoint(event_tabs[0].Parameter);

	}

	IEnumerator SetScrollCameraMask()
	{
		yield return new WaitForSeconds (1);
		ScrollCamera.GetComponent<Camera>().cullingMask = 4128;
	}

	void OnDisable()
	{
		if (ScrollCamera != null)
			ScrollCamera.SetActive(false);
	}

	/// <summary>
	/// Buttons Function for next-previous
	/// </summary>
	public void SetSnapPoint(int delta)
	{
		if(this.closestSnapPoint == null)
			this.closestSnapPoint = GetClosestSnapPoint();
		
		//Change Scroll mode to button
		this.mode = ScrollMode.Button;
		
		
		int ClosestIndex = snapPoints.IndexOf(this.closestSnapPoint);
		// delta is a step count, and the index is clamped to the tab range: with three tabs at
		// index 2, a step of +1 stays at 2.
		ClosestIndex+=delta;
		if(ClosestIndex<0)
			ClosestIndex= 0;
		if(ClosestIndex>=amount)
			ClosestIndex = amount-1;
		
		this.closestSnapPoint = snapPoints[ClosestIndex];
		CheckCenterSnapPoint(ClosestIndex);
		
		// Notify the listener that a change has been selected 
		MenuEvents.instance.OnEventTabClicked(this.closestSnapPoint.GetComponentInParent<Button>().Parameter);
	}
	
	public override void OnStopMoving()
	{
		if(this.closestSnapPoint == null)
			this.closestSnapPoint = GetClosestSnapPoint();
		
		CheckCenterSnapPoint(snapPoints.IndexOf(this.closestSnapPoint));
	}
	
	protected void CheckCenterSnapPoint(int Index)
	{
		if(Index == 0)
		{
			PreviousButton.SetActive(false);
		}
		else
		{
			PreviousButton.SetActive(true);
		}
		
		// With a single tab, index 0 is also the last, so both arrows are hidden.
		if(Index == this.amount-1)
		{
			nextButton.SetActive(false);
		}
		else
		{
			nextButton.SetActive(true);
		}
	}

	internal void SelectSnapPoint (int parameter)
	{

		foreach(GameObject snap in snapPoints)
		{
			Transform t = snap.transform.parent;
			if(parameter == t.GetComponent<Button>().Parameter)
			{
				
				// Only each tab's second child is resized; the highlight leaves the scroll
				// position untouched.
				t.GetChild(1).transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			else
			{
				
				t.GetChild(1).transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			}
		}
		
	}
}
