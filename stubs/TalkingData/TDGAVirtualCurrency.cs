// Stand-in for TDGAVirtualCurrency (TalkingData game analytics SDK): keeps the charges it is told of; sends nothing.
using System.Collections.Generic;

public static class TDGAVirtualCurrency
{
	class Charge
	{
		public string iapId, currencyType, paymentType;
		public double currencyAmount, virtualCurrencyAmount;
		public bool success;
	}

	static readonly Dictionary<string, Charge> charges = new Dictionary<string, Charge>();

	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		charges[orderId] = new Charge { iapId = iapId, currencyAmount = currencyAmount, currencyType = currencyType, virtualCurrencyAmount = virtualCurrencyAmount, paymentType = paymentType };
	}

	public static void OnChargeSuccess(string orderId)
	{
		Charge charge;
		if (charges.TryGetValue(orderId, out charge)) charge.success = true;
	}
}
