/*
 * Drives the speech-bubble area beside the wheel. setText shows a translated tip and hides the
 * reward bubble. showReward does the opposite: it swaps in a fresh copy of the rewardEntry
 * template showing a sprite and an amount. Only one current entry exists at a time, because each
 * showReward destroys the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class director_spinwheel : MonoBehaviour
{

    public GameObject getRewardBubble;
    public GameObject tipBubble;

    public GameObject rewardEntry;

    public Text tipText;
    GameObject previousRewardEntry;
    GameObject currentRewardEntry;
    public void setText(string Key)
    {

        tipBubble.SetActive(true);
        getRewardBubble.SetActive(false);
        tipText.text = Translatable.GetTranslation(Key);
    }

    public void showReward(Sprite sprite, int value)
    {
        tipBubble.SetActive(false);
        getRewardBubble.SetActive(true);
        if (currentRewardEntry != null)
        {
            Destroy(currentRewardEntry);

        }
        currentRewardEntry = Instantiate(rewardEntry) as GameObject;

        // Passing true keeps the world position, so scale and local position are then copied from
        // the template's values to line it up inside the bubble.
        currentRewardEntry.transform.SetParent(getRewardBubble.transform, true);
        currentRewardEntry.transform.localScale = Vector3.one;
        currentRewardEntry.transform.localPosition = rewardEntry.transform.localPosition;

        currentRewardEntry.SetActive(true);
        currentRewardEntry.transform.FindChild("icon").GetComponent<Image>().sprite = sprite;
        currentRewardEntry.transform.FindChild("amount").GetComponent<Text>().text = value.ToString();

    }

    /// <summary>
    /// Over about one second, moves the entry 125 units up by smoothing and fades it, with alpha
    /// equal to the time left (1 down to 0). It first destroys the entry faded last time, then
    /// keeps this one as the new previous entry.
    /// </summary>
    IEnumerator movePreviousEntry(Transform entry)
    {
        if (previousRewardEntry != null)
        {
            Destroy(previousRewardEntry);
        }
        float time = 1f;
        Vector3 velocity = Vector3.zero; //parms for smoothdamp

        Vector3 endPosition = new Vector3(entry.localPosition.x, entry.localPosition.y + 125, 0);

        Image icon = entry.FindChild("icon").GetComponent<Image>();
        Image multipler = entry.FindChild("multipler").GetComponent<Image>();
        Text amount = entry.FindChild("amount").GetComponent<Text>();
        while (time > 0f)
        {
            entry.localPosition = Vector3.SmoothDamp(entry.localPosition, endPosition, ref velocity, 0.175f);
            icon.color = new Color(1, 1, 1, time);
            multipler.color = new Color(1, 1, 1, time);
            amount.color = new Color(0.2f, 0.2f, 0.2f, time);
            time -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        previousRewardEntry = entry.gameObject;
    }
}
