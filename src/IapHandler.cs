using System;
using System.Collections.Generic;

/// <summary>
/// The store the game buys through: the offers it has and the purchase of one. Each callback gets
/// the item's ID.
/// </summary>
public abstract class IapHandler
{
	public List<PurchaseItem> PurchasableItems = new List<PurchaseItem>();

	public abstract void DoIapPurchase(PurchaseItem item, Action<string> onSuccess, Action<string> onFailure);
}
