/*
 * Freak item shop entry: OnEnable fetches the item from GameInfo, and RefreshItem copies its
 * state, calls the overridable ShowItem, then sets the price label or locks the entry.
 */
using UnityEngine;

public class FreakShopItem : ShopItem
{
    public bool Bought { get;set;}
    public int MaxCount { get; set; }

    public Enums.ItemType ItemType;
    public Enums.FreakItem FreakItemCode;
    public GameObject PriceTag;

    protected int Count;

    protected FreakData.FreakItem freakItem;

    void OnEnable()
    {
        freakItem = GameInfo.GetFreakItem(FreakItemCode);
        RefreshItem();
    }

    protected override void RefreshItem()
    {
        // With no item from GameInfo the refresh stops and the displayed values stay as they were.
        if (freakItem == null)
        {
            return;
        }

        // These copies must happen before ShowItem, which reads Bought and Count.
        Bought = freakItem.Bought;
        MaxCount = freakItem.MaxCount;
        Price = freakItem.Price;
        Count = freakItem.Count;

        ShowItem();
		//lock the item if it has bought
        if (Bought && Count >= MaxCount)
        {
            // A bought item at its limit, for example Count 3 of MaxCount 3, loses its price tag
            // and its collider.
            PriceTag.SetActive(false);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (!PlayerProgression.ShopTutorialCompleted && FreakItemCode != Enums.FreakItem.Boost)
        {
            // Before the shop tutorial, every item except Boost shows 0; only the label changes,
            // and Price keeps its value.
            transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = "0";
        }
        else
        {
            transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = Price.ToString();
        }

        if (FreakItemCode == Enums.FreakItem.ExtraTime && UIManagerMenu.instance.LevelPanel.activeSelf)
        {
            UIManagerMenu.instance.LevelPanel.GetComponent<LevelDialog>().RefreshTimeText();
        }
    }

    protected virtual void ShowItem()
    {
        if (Bought)
        {
            var dude = Object.FindObjectOfType<UIDude>();
            if (dude != null)
            {
                dude.Refresh();
            }

        }
    }
}
