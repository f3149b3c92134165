/*
 * Builds the gem-purchase carousel from the IAP handler's "GEM" items and shows an out-of-order
 * notice when none exist. On enable it suspends the garage car scroll or hides the tab 3 content,
 * depending on the previous window, and OnDisable restores them. Init filters the items, resets
 * the snap list and calls setItems, which reuses or clones child objects and fills in their price,
 * amount and sale text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditScroll : HorizontalScroll<CreditScroll> 
{
	BoxCollider2D DragArea;
	public GameObject ScrollCamera;

	public float ScrollCameraSize;
	
	private List<PurchaseItem> purchaseItems;
	private Vector3 lastPosition;
	public float DeltaDistance = 45.0f;

	private bool purchaseEmpty = true;

	void OnEnable()
	{
		if(GameInfo.PreviousWindow == Enums.Window.Garage)
		{
			UIManagerMenu.instance.GaragePanel.GetComponent<CarScroll>().enabled = false;
		}
		else if(GameInfo.PreviousWindow == Enums.Window.Tuning)
		{
			if(GameInfo.CurrentTab == Enums.Tab.FreakStuff)
			{
				UIManagerMenu.instance.TabContainer.transform.FindChild("Tab 3 Content").gameObject.SetActive(false);
			}
		}
		DragArea = transform.FindChild("Bunding Box").GetComponent<BoxCollider2D>();
		ScrollCamera.SetActive(true);
		ScrollCamera.GetComponent<ScrollCamera>().SetDrawCollider(DragArea);
		ScrollCamera.GetComponent<Camera>().orthographicSize = ScrollCameraSize;
		// The culling mask changes again after one second in SetScrollCameraMask.
		ScrollCamera.GetComponent<Camera>().cullingMask = 4096;
		ScrollCamera.transform.position = new Vector3(0, 0.4f, 0);
		this.StartCoroutine(SetScrollCameraMask());
		Init();
	}

	IEnumerator SetScrollCameraMask()
	{
		yield return new WaitForSeconds(1.0f);
		ScrollCamera.GetComponent<Camera>().cullingMask = 4128;
	}
	protected override void Update()
	{
		// Base scrolling runs only when there are items, so an empty shop does not scroll.
		if(!purchaseEmpty)
		{
			base.Update();
		}
	}
	private void setItems()
	{
		if(purchaseEmpty)
		{
			Debug.Log("purchaseItems == null");
			transform.FindChild("Out Of Order").gameObject.SetActive(true);
			return;
		}
		transform.FindChild("Out Of Order").gameObject.SetActive(false);

		foreach(PurchaseItem p in purchaseItems)
		{	
			int index = purchaseItems.IndexOf(p);
			GameObject item;
			// Existing children are reused in order, and their positions seed lastPosition for any
			// clones.
			if(index < ScrollContainer.transform.childCount)
			{
				//the object already exist in hierarchy
				item = ScrollContainer.transform.GetChild(index).gameObject;
				lastPosition = item.transform.position;
							
			}
			else
			{
				// Extra items clone the last child and sit 2.8 units to the right of the previous
				// one.
				item = Instantiate(ScrollContainer.transform.GetChild(ScrollContainer.transform.childCount - 1).gameObject) as GameObject;

				lastPosition += new Vector3(2.8f, 0.0f, 0.0f);

				item.transform.parent = ScrollContainer.transform;
				item.transform.position = lastPosition;
			}

			item.SetActive(true);
			
			item.name = p.Name;
			string price = p.PriceToShow.ToString() + Translatable.GetTranslation("Common." + p.Currency);
			item.transform.FindChild("Credit Price Text").GetComponent<Translatable>().SetText(price);
			item.transform.FindChild("Credit Amount Text").GetComponent<TextMesh>().text = p.Value.ToString();

			// The button parameter carries the item's value cast to int.
			item.GetComponent<Button>().Parameter = (int)p.Value;

			if(p.OnSale)
			{
				item.transform.FindChild("Best Value Text").gameObject.SetActive(true);

				string textOnSale = Translatable.GetTranslation("Shop.OnSale", p.Discount.ToString());
				item.transform.FindChild("Best Value Text").GetComponent<Translatable>().SetText(textOnSale);
				

			}

			// Only items from the third onward add a snap point, and snapPoints[0] becomes the
			// starting selection.
			if(index >= 2)
			{
				snapPoints.Add(item.transform.FindChild("snap point shop").gameObject);
			}

			

		}

		closestSnapPoint = snapPoints[0];
	}
	
	void OnDisable()
	{
		if(ScrollCamera != null)
			ScrollCamera.SetActive(false);

		if(GameInfo.PreviousWindow == Enums.Window.Garage)
		{
			UIManagerMenu.instance.GaragePanel.GetComponent<CarScroll>().enabled = true;
		}
		else if(GameInfo.PreviousWindow == Enums.Window.Tuning)
		{
			if(GameInfo.CurrentTab == Enums.Tab.FreakStuff)
			{
				UIManagerMenu.instance.TabContainer.transform.FindChild("Tab 3 Content").gameObject.SetActive(true);
			}
		}
	}
	
	public override void Init()
	{
		purchaseItems 		= new List<PurchaseItem>();
		snapPoints			= new List<GameObject>();

		// With no IAP handler the method returns early, so purchaseEmpty keeps its earlier value
		// and setItems does not run.
		if(GameInfo.CurrentIapHandler == null)
		{
			Debug.Log("GameInfo.CurrentIapHandler == NULL");
			return;
		}

		foreach(PurchaseItem p in GameInfo.CurrentIapHandler.PurchasableItems)
		{
			if(p.Type.Equals("GEM"))
			{
				purchaseItems.Add(p);
			}
		}

		// True when the handler lists no "GEM" items.
		purchaseEmpty = (purchaseItems == null || !(purchaseItems.Count > 0));

		lastPosition		= new Vector3(-4.25f, 0.0f, -1.0f);
		
		// Keeps the base start position's x and z and sets its y to 0.
		startPosition = new Vector3(startPosition.x, 0.0f, startPosition.z);
		

		setItems();
	}

	
}
