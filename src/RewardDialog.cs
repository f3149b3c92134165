using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the rewards just given: one copy of the Entry template per reward, in a row, with the
/// reward's icon (RewardSprites by Enums.Reward) and amount. The copies are destroyed when the
/// dialog is hidden.
/// </summary>
public class RewardDialog : MonoBehaviour
{
	public GameObject Entry;
	public Sprite[] RewardSprites;
	public float Spacing = 2.0f;

	List<GameObject> entries = new List<GameObject>();

	public void Setup(List<SignReward> rewards)
	{
		for (int i = 0; i < rewards.Count; i++)
		{
			GameObject entry = Instantiate(Entry) as GameObject;
			entry.transform.parent = Entry.transform.parent;
			entry.transform.localPosition = Entry.transform.localPosition + Vector3.right * Spacing * i;
			entry.SetActive(true);
			entry.transform.FindChild("Icon").GetComponent<SpriteRenderer>().sprite = RewardSprites[(int)rewards[i].Type];
			entry.transform.FindChild("Amount").GetComponent<TextMesh>().text = rewards[i].Amount.ToString();
			entries.Add(entry);
		}
	}

	void OnDisable()
	{
		foreach (GameObject entry in entries)
		{
			Destroy(entry);
		}
		entries.Clear();
	}
}
