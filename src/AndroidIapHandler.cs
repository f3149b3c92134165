using System;
using PelvoNia.JSON;

/// <summary>
/// The store of the publisher SDK: the offers come from its iapSetting array, one object per item
/// with the PurchaseItem field names as keys, and purchases are paid through VkSDK.
/// </summary>
public class AndroidIapHandler : IapHandler
{
	public AndroidIapHandler(JSONArray iapSetting)
	{
		foreach (JSONValue val in iapSetting)
		{
			JSONObject obj = val.Obj;
			PurchasableItems.Add(new PurchaseItem() {
				ID = obj.GetString("ID"),
				Name = obj.GetString("Name"),
				Type = obj.GetString("Type"),
				Currency = obj.GetString("Currency"),
				Price = (float)obj.GetNumber("Price"),
				PriceToShow = (float)obj.GetNumber("PriceToShow"),
				Value = (float)obj.GetNumber("Value"),
				OnSale = obj.GetBoolean("OnSale"),
				Discount = (int)obj.GetNumber("Discount")
			});
		}
	}

	public override void DoIapPurchase(PurchaseItem item, Action<string> onSuccess, Action<string> onFailure)
	{
		VkSDK.Instance.Pay((paid, gameOrder, sdkOrder) => {
			if (paid)
				onSuccess(item.ID);
			else
				onFailure(item.ID);
		}, item.ID, item.Name, item.Price);
	}
}
