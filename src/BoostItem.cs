/*
 * Boost shop entry: once bought it shows the shot ball and the owned Count instead of refreshing
 * UIDude, and each refresh also updates the tuning panel when that window is current.
 */
using UnityEngine;
using FreakData;

public class BoostItem : FreakShopItem
{

    public GameObject shotsBall;

    public GameObject shotsCount;

    protected override void ShowItem()
    {
        if (Bought)
        {
            shotsBall.SetActive(true);
            shotsCount.SetActive(true);
            shotsCount.GetComponent<TextMesh>().text = Count.ToString();
        }
    }

    protected override void RefreshItem()
    {
        base.RefreshItem();

        if (GameInfo.CurrentWindow == Enums.Window.Tuning)
        {
            Object.FindObjectOfType<TuningPanel>().Refresh();
        }
    }

}
