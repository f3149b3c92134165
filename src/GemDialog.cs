/*
 * Holds the figures for an offer to cover missing coins with gems. Setup stores them, writes the
 * translated missing-coin text and the gem count, and hands this dialog to the button as its
 * parameter.
 */
using UnityEngine;

public class GemDialog : MonoBehaviour {
	public int CoinsMissing { get; set; }
	public int GemsNeeded { get; set; }
	public int Price { get; set; }

	public TextMesh CoinMissingText;
	public TextMesh GemAmountText;
	public Button GemButtonObject;

	public void Setup(int coinsMissing, int gemAmount, int price) {
		CoinsMissing = coinsMissing;
		GemsNeeded = gemAmount;
		Price = price;

		CoinMissingText.text = Translatable.GetTranslation("UI.BuyTheMissing", coinsMissing.ToString());
		GemAmountText.text = gemAmount.ToString();
		GemButtonObject.ComponentParameter = this;
	}
}
