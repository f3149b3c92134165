/*
 * Adds a fixed amount of regular credits to the player's balance. The amount is kept in the shared
 * RewardValue field.
 */
namespace FreakData {
	public class CreditsReward : Reward {
		public CreditsReward (int amount) {
			Amount = amount;
		}

		public override Enums.Reward RewardType {
			get {
				return Enums.Reward.Credits;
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
			PlayerProgression.Credits += Amount;
		}
	}
}
