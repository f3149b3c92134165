/*
 * Base shop entry: the public Refresh calls the virtual RefreshItem, empty here, which subclasses
 * override.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public Enums.CreditType CreditType;
    public string Name;
    public string Description;
    public int Price;

    public void Refresh()
    {
        RefreshItem();
    }

    protected virtual void RefreshItem() { }
}
