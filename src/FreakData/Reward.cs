/*
 * Base for rewards: a type tag, one shared integer payload and a grant action.
 */
namespace FreakData {
	public abstract class Reward {
		public abstract Enums.Reward RewardType {
			get;
		}

		public int RewardValue;

		public abstract void GetReward ();
	}
}
