/*
 * Grants a vehicle by its index in the progression list, keeping the index in RewardValue.
 * Granting marks the vehicle bought, which runs that vehicle's Bought setter, and then makes it
 * the current vehicle.
 */
using System;

namespace FreakData {
	public class VehicleReward : Reward {
		public VehicleReward (int index) {
			this.Index = index;
		}

		public override Enums.Reward RewardType {
			get {
				return Enums.Reward.Vehicle;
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
			PlayerProgression.Vehicles[Index].Bought = true;
			GameInfo.CurrentVehicle = PlayerProgression.Vehicles[Index];
		}
	}
}
