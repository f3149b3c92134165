/*
 * Shows the fuel dialog, either the unlimited-fuel panel or the normal panel with an ad button,
 * the ad views left for the day and a countdown to a full tank. Refresh runs on every enable and
 * after each ad result. It picks the panel and, while fuel is below the maximum, starts SetTimer
 * once a second. SetTimer cancels itself and calls Refresh again once the tank is full. Instance
 * caches the first FuelDialog found in the scene.
 */
using UnityEngine;

public class FuelDialog : MonoBehaviour {
	static FuelDialog instance;
	public static FuelDialog Instance {
		get {
			if (!instance) instance = FindObjectOfType<FuelDialog>();
			
			return instance;
		}
	}

	public GameObject WatchADButton;
	public GameObject oneYuanFuelTankButton;
	public GameObject UnlimitedFuelButton;
	public GameObject DeniedIcon;
	
	public GameObject NormalFuelContent;
	public GameObject UnlimitedFuelContent;
	
	void Start() {
		UnlimitedFuelButton.GetComponent<Button>().ComponentParameter = UnlimitedFuelButton.GetComponent<ShopItem>(); 
		WatchADButton.SetActive(true);
		oneYuanFuelTankButton.SetActive(false);
	}
	
	void OnEnable() {
		Refresh();
	}

	/// <summary>
	/// Returns true when the purchasable list lacks either the "1fullfuel" or the "fullfuel" type.
	/// It returns false only when both are present, and an empty list gives true.
	/// </summary>
	private bool checkIapItemEmpty() {
		bool isEmptyOfFuelItem = true;
		bool isEmptyOfFullFuelItem = true;
		foreach(var item in GameInfo.CurrentIapHandler.PurchasableItems) {
			if (item.Type.Equals("1fullfuel")) {
				isEmptyOfFuelItem = false;
			}
			if (item.Type.Equals("fullfuel")) {
				isEmptyOfFullFuelItem = false;
			}
		}
		return isEmptyOfFullFuelItem || isEmptyOfFuelItem;
	}

	void SetTimer() {
		if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
			// Only the Minutes and Seconds parts are shown, so hours are dropped: 1h 5m 3s left
			// shows as "5:03".
			var timeSpan = GameInfo.TimeForFullTank - System.DateTime.Now;
			string time = string.Format("{0:D1}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
			NormalFuelContent.transform.FindChild("ReFuel Time").gameObject.SetActive(true);
			NormalFuelContent.transform.FindChild("ReFuel Time Description").GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.FuelDescription");
			NormalFuelContent.transform.FindChild("ReFuel Time").GetComponent<TextMesh>().text = time;
		} else {
			// Once fuel reaches the maximum the repeating call stops, and Refresh switches the
			// panel to the tank-full text.
			CancelInvoke("SetTimer");
			Refresh();
		}
		// This runs on every tick, so the denied icon follows CanFullFuelTank as fuel, ad count or
		// SDK state change.
		transform.FindChild("Normal Fuel Content/Watch Ad Button/Denied Icon").gameObject.SetActive(!CanFullFuelTank());
	}
	
	public void Refresh() {
		if (PlayerProgression.UnlimitedFuel) {
			UnlimitedFuelContent.SetActive(true);
			NormalFuelContent.SetActive(false);
		} else {
			DDService.TryRefreshADTime();
			WatchADButton.transform.FindChild("Watch Ad Text").GetComponent<TextMesh>().text = string.Format("{0} {1}/{2}", Translatable.GetTranslation("UI.WatchAd"), 
			                                                                                                 PlayerProgression.FuelADTimes, 
			                                                                                                 Constants.FUEL_AD_TIME_PERDAY);
			if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
				// A zero delay fills the countdown at once, and it then updates every second.
				InvokeRepeating("SetTimer", 0, 1);
			} else {
				NormalFuelContent.transform.FindChild("ReFuel Time").gameObject.SetActive(false);
				NormalFuelContent.transform.FindChild("ReFuel Time Description").GetComponent<TextMesh>().text = Translatable.GetTranslation("UI.TankFull");
			}
		}
	}

	/// <summary>
	/// Needs all three conditions: fuel below the maximum, at least one ad view left and the SDK
	/// able to show an ad.
	/// </summary>
	public bool CanFullFuelTank() {
		return PlayerProgression.Fuel < PlayerProgression.MaxFuel && 
				PlayerProgression.FuelADTimes > 0 && VkSDK.Instance.CanShowAD();
	}

	/// <summary>
	/// On success DDService grants fuel under the "1fuel" type. Refresh runs in both cases, so the
	/// ad count and panel are redrawn.
	/// </summary>
	public void OnRequestADCallback(bool success) {
		if (success) {
			DDService.OnPurchaseGasSuccess("1fuel");
		} else {
			Debug.Log("RequestAD Error");
		}
		Refresh();
	}
}
