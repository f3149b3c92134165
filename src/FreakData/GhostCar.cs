/*
 * A power-up priced 450 with a maximum count of 0 and no count override.
 */
namespace FreakData {
	public class GhostCar : FreakItem {
		public override int Price {
			get {
				return 450;
			}
		}

		public override Enums.FreakItem ID {
			get {
				return Enums.FreakItem.GhostCar;
			}
		}

		public override int MaxCount {
			get {
				return 0;
			}
		}
	}
}
