/*
 * A single-use power-up priced 10. Its count follows the Bought flag, so it is always 1 or 0.
 */
namespace FreakData {
	public class Magnet : FreakItem {
		public override int Price {
			get {
				return 10;
			}
		}

		public override Enums.FreakItem ID {
			get {
				return Enums.FreakItem.Magnet;
			}
		}

		public override int MaxCount {
			get {
				return 1;
			}
		}

		public override int Count {
			get {
				return this.Bought ? 1 : 0;
			}
		}
	}
}
