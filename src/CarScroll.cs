/*
 * Drives the garage car carousel by mapping the centred snap point to a vehicle and storing it in
 * GameInfo as the current vehicle and car prefab. Each snap point's parent object is a car whose
 * name carries a 1-based number and which holds a CarItem and UpgradeGraphics. When the selection
 * settles, the settings panel slides in for bought cars and out for unbought ones.
 */
using UnityEngine;
using System.Collections;

public class CarScroll : HorizontalScroll<CarScroll> {

	public ShowCarSetting showCarSetting;

	public Transform CarSettingHidePosition;
	public Transform CarSettingShowPosition;
	/// <summary>
	/// Starts true, so the panel counts as shown until the first unbought car is selected.
	/// </summary>
	private bool isShowCarSetting = true;

	public override void Init()
	{	
		base.Init();

		if(snapPoints == null)
		{
			return;
		}


		// An out-of-range vehicle ID falls back to the last snap point, and CarPrefab is then left
		// unchanged.
		if((int)GameInfo.CurrentVehicle.GetID() >= snapPoints.Count)
		{
			closestSnapPoint = snapPoints[snapPoints.Count - 1];
		}
		else
		{
			closestSnapPoint	= snapPoints[(int)GameInfo.CurrentVehicle.GetID()];
			GameInfo.CarPrefab	= snapPoints[(int)GameInfo.CurrentVehicle.GetID()].transform.parent.GetComponentInChildren<UpgradeGraphics>().gameObject;
		}
	}

	void OnEnable()
	{
		Init();
	}

	public override void GetCurrentObject(GameObject snapPoint)
	{
		base.GetCurrentObject (snapPoint);

		// The parent's name number is 1-based, so a parsed 3 selects Vehicles[2].
		int index	= BellariaUtils.ParseNumber(snapPoint.transform.parent.gameObject.name);
		GameInfo.CurrentVehicle = PlayerProgression.Vehicles[index - 1];

		UpgradeGraphics graphics = snapPoint.transform.parent.GetComponentInChildren<UpgradeGraphics>();
		if(graphics != null)
			GameInfo.CarPrefab = graphics.gameObject;
	}

	public override void SetSnapPoint(ShopItem carItem)
	{
		if(carItem is CarItem)
		{
			CarItem car = carItem as CarItem;
			closestSnapPoint = snapPoints[(int)car.Vehicle.GetID()];
			GameInfo.CurrentVehicle = car.Vehicle;
			GameInfo.CarPrefab	= carItem.GetComponentInChildren<UpgradeGraphics>().gameObject;
		}
	}

	public override void CheckCurrentSnapPoint()
	{
		if(closestSnapPoint == null)
		{
			closestSnapPoint = GetClosestSnapPoint();
		}
		
		GameObject carObject	= closestSnapPoint.transform.parent.gameObject;
		// The slide restarts only when the bought state changes, so browsing between two bought
		// cars leaves the panel still.
		if(carObject.GetComponent<CarItem>().Vehicle.Bought != isShowCarSetting)
		{
			isShowCarSetting = carObject.GetComponent<CarItem>().Vehicle.Bought;
			// Stopping by name ends a slide still running, so two slides never move the panel at
			// once.
			StopCoroutine("ShowOrHideCarSetting");
			StartCoroutine("ShowOrHideCarSetting", isShowCarSetting);
		}

		// Tells the settings panel which vehicle to show, using the same 1-based name number.
		showCarSetting.IndexOfVehicles = BellariaUtils.ParseNumber(carObject.name) - 1;
		showCarSetting.refresh();
	}
	
	public override void OnStopMoving()
	{
		if(closestSnapPoint == null)
		{
			closestSnapPoint = GetClosestSnapPoint();
		}
		
		GameObject carObject	= closestSnapPoint.transform.parent.gameObject;
		if(carObject.GetComponent<CarItem>().Vehicle.Bought != isShowCarSetting)
		{
			isShowCarSetting = carObject.GetComponent<CarItem>().Vehicle.Bought;
			StopCoroutine("ShowOrHideCarSetting");
			StartCoroutine("ShowOrHideCarSetting", isShowCarSetting);
		}

		showCarSetting.IndexOfVehicles = BellariaUtils.ParseNumber(closestSnapPoint.transform.parent.name) - 1;
		showCarSetting.refresh();
	}

	IEnumerator ShowOrHideCarSetting(bool isShow)
	{
		Vector3 targetPosition;
		if(isShow)
		{
			targetPosition = CarSettingShowPosition.position;
		}
		else
		{
			targetPosition = CarSettingHidePosition.position;
		}

				
		Transform panel 	= showCarSetting.transform.parent;
		// Runs once per frame until the panel reaches the target exactly.
		while(panel.position != targetPosition)
		{
			Vector3 tempPosition = Vector3.SmoothDamp(panel.position, targetPosition, ref velocity, 0.05f); 
			// Only the vertical axis is smoothed, and x and z keep their current values.
			tempPosition.x = panel.position.x;
			tempPosition.z = panel.position.z;
			panel.position = tempPosition;
			
			yield return null;
		}
	}
}
