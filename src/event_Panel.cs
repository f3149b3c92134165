/*
 * Shows one gift-pack offer at a time from a set of content buttons, hiding offers whose pack is
 * missing or not enabled. OnEnable filters the buttons and shows the first remaining one.
 * ShowEventContent switches between them, and SetEventContent marks a bought offer.
 */
using UnityEngine;
using System.Collections.Generic;


public class event_Panel : MonoBehaviour {

	private static event_Panel _instance = null;
	public static event_Panel instance
	{
		get 
		{
			if(_instance == null)
				_instance = FindObjectOfType<event_Panel>();
			return _instance;
		}
	}

	public GameObject EventContentsHolder;
	private List<Button> event_contents;
	private Button[] allContents;


	void Awake ()
	{
		// Without includeInactive, only buttons that are active at Awake are collected.
		allContents = EventContentsHolder.GetComponentsInChildren<Button>();
	}


	void OnEnable()
	{
		event_contents = new List<Button>(allContents);
		for(int i=0; i < event_contents.Count; i++)
		{
			Button content = event_contents[i];
			GiftPack currPack = GameInfo.getGiftPack(content.Parameter);
			
			if(currPack != null && currPack.checkEnable())//this offer should appear
				continue;
			else
			{
				content.gameObject.SetActive(false);
				event_contents.RemoveAt(i);
				// Stepping i back after RemoveAt keeps the next button from being skipped.
				i--;
			}
		}

		if(event_contents.Count > 0)
			ShowEventContent(event_contents[0].Parameter);
	}

	public void ShowEventContent(int id)
	{
		foreach (Button b in event_contents) {
			b.gameObject.SetActive (false);
		}
		
		// id must match a button still in the list, or Find returns null.
		event_contents.Find (x => x.Parameter == id).gameObject.SetActive (true);

		SetEventContent (id);
	}

	public void SetEventContent(int id)
	{
		GiftPack gift = GameInfo.getGiftPack (id);
		if(gift.bought)
		{
			Transform t = event_contents.Find (x => x.Parameter == id).transform;
			t.FindChild ("text_buy").gameObject.SetActive (false);
			t.FindChild ("text_bought").gameObject.SetActive (true);
			// Disabling the collider stops a bought offer from being tapped again.
			t.GetComponent<BoxCollider2D> ().enabled = false;
		}
	}
}
