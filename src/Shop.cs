/*
 * Static shop helpers. doIapPurchase shows a loading mask on the game or menu UI and hands the
 * item to the current IAP handler with DDService's shared callbacks, so the result arrives later
 * through those callbacks. Credit purchases check the balance with CanAfford and then subtract
 * from PlayerProgression.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using FreakData;

public class Shop
{
    /// <summary>
    /// Returns true without changing any balance.
    /// </summary>
    public static bool BuyCredits(int amount, float price)
    {
        return true;
    }
    public static void doIapPurchase(PurchaseItem purchasableItem, bool isInGame = false)
    {
        TalkingDataManager.Instance.OnPurchaseRequest(purchasableItem);

        Debug.Log("Item to buy: " + purchasableItem.Name);

        if (isInGame)
        {
            UIManagerGame.instance.SetLoadingMask(true, 25f, "Facebook.Processing");
        }
        else
        {
            UIManagerMenu.instance.SetLoadingMask(true, 25f, "Facebook.Processing");
        }

        DoPurchaseItem(purchasableItem, DDService.OnCommonPurchaseSuccess, DDService.OnCommonPurchaseFailure);
    }

    private static void DoPurchaseItem(PurchaseItem purchasableItem, Action<string> SuccessCallback, Action<string> FailedCallback)
    {
        TalkingDataManager.Instance.OnPurchaseRequest(purchasableItem);
        // The handler is read from GameInfo at call time, so it must be set before any purchase.
        GameInfo.CurrentIapHandler.DoIapPurchase(purchasableItem, SuccessCallback, FailedCallback);
    }

    public static bool CanAfford(Enums.CreditType creditType, int price)
    {
		switch (creditType)
		{
		case Enums.CreditType.Credits:
			return PlayerProgression.Credits >= price;
		case Enums.CreditType.PremiumCredits:
			return PlayerProgression.PremiumCredits >= price;
		// Any other credit type counts as affordable.
		default:
			return true;
		}
    }

    public static bool CanUpgrade(Vehicle currentVehicle)
    {
        if (currentVehicle.Bought)
        {
            // The level to price is the lowest of the four counts minus one: counts 3, 2, 4, 2
            // price level 1, and a lowest count of 7 gives 6, which fails the check.
            var maxUpgrades = new List<int> { currentVehicle.TopSpeedUpgrades, currentVehicle.SpinUpgrades, currentVehicle.TireUpgrades, currentVehicle.SuspensionUpgrades }.Min() - 1;

            if (maxUpgrades < 6)
            {
                var pair = currentVehicle.GetPriceForLevel(maxUpgrades);
                return CanAfford(pair.Key, (int)pair.Value);
            }
        }
        return false;
    }

    public static bool PurchaseItem(Enums.CreditType creditType, int price, string item)
    {
        if (CanAfford(creditType, price))
        {
            // Only Credits and PremiumCredits are deducted; other types pass CanAfford and return
            // true with no change.
            switch (creditType)
            {
                case Enums.CreditType.Credits:
                    PlayerProgression.Credits -= price;
                    break;
                case Enums.CreditType.PremiumCredits:
                    PlayerProgression.PremiumCredits -= price;
                    break;
            }
            return true;
        }
        return false;
    }
}
