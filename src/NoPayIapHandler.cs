using System;

/// <summary>
/// The store for a player who cannot buy: it offers nothing, and any purchase fails.
/// </summary>
public class NoPayIapHandler : IapHandler
{
	public override void DoIapPurchase(PurchaseItem item, Action<string> onSuccess, Action<string> onFailure)
	{
		onFailure(item.ID);
	}
}
