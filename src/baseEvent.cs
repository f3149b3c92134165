/*
 * Tracks a tiered event. Requirements and rewards are parallel arrays indexed by tier. checkUp
 * recomputes progress, completed tiers and the claim flags from a raw amount and the number of
 * tiers already reclaimed. reClaimRewarads then grants the reward at the reclaimed index.
 */
using UnityEngine;

public class baseEvent {

	public baseEvent(Enums.Event EventType, int[] Requirements,EventReward[] Rewards){
		eventType = EventType;
		requirements = Requirements;
		rewards = Rewards;
	}

	public Enums.Event eventType{get; private set;}
	public int[] requirements{get; private set;}

	public int completed;
	public int reclaimed;
	public int progress;
	public bool IsDone = false;
	public bool canClaim = false;


	public EventReward[] rewards {get;private set;}

	/// <summary>
	/// check for updates when back from games.
	/// </summary>
	/// <param name="amount">Amount.</param>
	/// <param name="Reclaimed">Reclaimed.</param>
	public int checkUp(int amount, int Reclaimed){
		// Example: requirements {10,50,100}, amount 60, Reclaimed 1 gives completed 2, IsDone
		// false, canClaim true, and a return value of 1.
		completed = 0;
		foreach(int val in requirements){

			if(amount >= val){
				completed++;
			}
		}

		progress = amount;
		reclaimed = Reclaimed;
		IsDone = Reclaimed >= requirements.Length;
		canClaim = completed > Reclaimed;

		// Returns the count of tiers earned but not yet reclaimed, never negative.
		return canClaim?  (completed - Reclaimed) : 0;
	}

	public void reClaimRewarads(){
		rewards[reclaimed].reClaimReward();
	}

	public class EventReward{
		public int premiumCredits;
		public int credits;
		public int boosts;
		public int helmet;

		public EventReward(int Premium, int Credit, int Boost, int Helmet){
			premiumCredits 	= Premium;
			credits 		= Credit;
			boosts 			= Boost;
			helmet 			= Helmet;
		}

		public void reClaimReward(){
			BellariaUtils.AddPremiumCredits(premiumCredits);
			BellariaUtils.AddCredits(credits);
			// Boosts are added by count, but any positive helmet value only marks the helmet as
			// bought.
			GameInfo.GetFreakItem(Enums.FreakItem.Boost).Count += boosts;
			if(helmet > 0)
				GameInfo.GetFreakItem(Enums.FreakItem.Helmet).Buy = true;
		}
	}
}
