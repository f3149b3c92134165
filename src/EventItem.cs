/*
 * Shows one event's progress, next reward and claim button, looking up the matching baseEvent in
 * AchievementManager.events on every enable or Refresh. Refresh either hides the rewards and
 * requirement text once every tier is reclaimed, or lays out the reward rows of the next unclaimed
 * tier and enables or greys out the button. reClaimRewards acts on the event cached by the last
 * Refresh.
 */
using UnityEngine;
using SmartLocalization;

public class EventItem : MonoBehaviour {

	public Enums.Event eventType;
	private baseEvent eventData;
	private BoxCollider2D m_collider;

	void Awake(){
		m_collider = GetComponent<BoxCollider2D>();
	}

	void OnEnable(){
		Refresh();
	}

	/// <summary>
	/// Grants the tier at the event's reclaimed index; this method leaves that index unchanged.
	/// </summary>
	public void reClaimRewards(){
		eventData.reClaimRewarads();
	}

	public void Refresh(){
		eventData = AchievementManager.events.Find(x => x.eventType == eventType);

		// Must come first: when done, reclaimed is at least the tier count, so indexing rewards or
		// requirements would run past the arrays.
		if(eventData.IsDone){
			transform.FindChild("Rewards").gameObject.SetActive(false);
			transform.FindChild("text_requirement").gameObject.SetActive(false);
		}else{
			setUpReward(eventData.rewards[eventData.reclaimed]);

			if(eventData.canClaim){
				transform.FindChild("text_buy").GetComponent<TextMesh>().text = Translatable.GetTranslation("Achievement.Reclaim");
				transform.FindChild("button").GetComponent<SpriteRenderer>().color = Color.white;
				m_collider.enabled = true;
			}else{
				transform.FindChild("text_buy").GetComponent<TextMesh>().text = Translatable.GetTranslation("Event.NotComplete");
				transform.FindChild("button").GetComponent<SpriteRenderer>().color = Color.gray;
				m_collider.enabled = false;
			}
			
			// With progress 7 and the next tier needing 10, this gives "7  /  10".
			string requirement = eventData.progress.ToString() + "  /  " + eventData.requirements[eventData.reclaimed];
			transform.FindChild("text_requirement").GetComponent<TextMesh>().text = Translatable.GetTranslation("Event.Requirement",requirement);
		}
	}

	private void setUpReward(baseEvent.EventReward reward){
		// Start of the first visible row; each shown row moves the next one down by one unit.
		Vector3 position = new Vector3(-2.2f,1.41f,0);
		setUpAmount(reward.premiumCredits, "Rewards/premiumCredit", ref position);
		setUpAmount(reward.credits, "Rewards/credit", ref position);
		setUpAmount(reward.boosts, "Rewards/boost", ref position);
		setUpAmount(reward.helmet, "Rewards/helmet", ref position);

	}

	private void setUpAmount(int amount, string Path, ref Vector3 _position){

		GameObject rewardRow = transform.FindChild(Path).gameObject;
		// Rows with zero are hidden and take no space, so premium 5, credits 0 and boosts 2 place
		// boosts at y 0.41.
		if(amount > 0){
			rewardRow.SetActive(true);
			rewardRow.GetComponentInChildren<TextMesh>().text = amount.ToString();
			rewardRow.transform.localPosition = _position;
			_position += Vector3.down;
		}else{
			rewardRow.SetActive(false);
		}

	}
}
