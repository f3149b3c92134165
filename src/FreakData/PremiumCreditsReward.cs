/*
 * Grants premium credits through a single helper call. The amount is kept in the shared
 * RewardValue field that every reward type carries.
 */
namespace FreakData
{
	public class PremiumCreditsReward: Reward{
		public PremiumCreditsReward(int amount){
			Amount = amount;
		}

		public override Enums.Reward RewardType {
			get {
				return Enums.Reward.PremiumCredits;
			}
		}

		public int Amount {
			get {
				return RewardValue;
			}
			set {
				RewardValue = value;
			}
		}

		public override void GetReward () {
			BellariaUtils.AddPremiumCredits(Amount);
		}
	}
}
