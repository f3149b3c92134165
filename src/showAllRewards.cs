/*
 * Fills a grid with one icon entry per reward from a multi-sector spin, then shows the panel.
 * Entries are tracked and destroyed when the panel is disabled, so each showing starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class showAllRewards : MonoBehaviour
{

    public GameObject Entry;
    public GridLayoutGroup group;

    List<GameObject> objectToDestory = new List<GameObject>();

    public void showRewards(List<SpinWheelEvent.SpinWheelReward> rewards)
    {
        foreach (SpinWheelEvent.SpinWheelReward r in rewards)
        {

            GameObject inst = Instantiate(Entry) as GameObject;

            // Keeps the world position when reparenting, so the scale is reset to 1 afterwards.
            inst.transform.SetParent(group.transform);

            inst.transform.localScale = Vector3.one ;
            inst.SetActive(true);
            objectToDestory.Add(inst);
            // Only the icon is set; the amount on the entry template is left as it is.
            inst.transform.FindChild("icon").GetComponent<Image>().sprite = SpinWheelEvent.instance.TryGetSprite(r.Type);
        }
        gameObject.SetActive(true);
    }

    void OnDisable()
    {
        while (objectToDestory.Count > 0)
        {
            GameObject temp = objectToDestory[0];
            objectToDestory.RemoveAt(0);
            Destroy(temp);
        }
    }
}
