/*
 * A power-up priced 300 with a maximum count of 0 and no count override.
 */
namespace FreakData {
	public class PowerGrip : FreakItem {
		public override int Price {
			get {
				return 300;
			}
		}

		public override Enums.FreakItem ID {
			get {
				return Enums.FreakItem.PowerGrip;
			}
		}

		public override int MaxCount {
			get {
				return 0;
			}
		}
	}
}
