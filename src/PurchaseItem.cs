/// <summary>
/// One in-app purchase offer. Type tells what it buys ("GEM", "1fullfuel" or "fullfuel"); Value is
/// the amount of gems it gives.
/// </summary>
public class PurchaseItem
{
	public string ID;
	public string Name;
	public string Type;
	public string Currency;
	public float Price;
	public float PriceToShow;
	public float Value;
	public bool OnSale;
	public int Discount;
}
