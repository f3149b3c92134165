/*
 * Grants a character by marking the progression entry at the stored index bought. The index lives
 * in RewardValue and is not range-checked here.
 */
using System;

namespace FreakData {
	public class CharacterReward : Reward {
		public CharacterReward (int index) {
			this.Index = index;
		}

		public override Enums.Reward RewardType {
			get {
				return Enums.Reward.Character;
			}
		}

		public int Index {
			get {
				return RewardValue;
			}
			set {
				RewardValue = value;
			}
		}

		public override void GetReward () {
			PlayerProgression.Characters[Index].Bought = true;
		}
	}
}
