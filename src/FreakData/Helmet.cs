/*
 * A single-use power-up priced 20. Its count follows the Bought flag, so it is always 1 or 0.
 */
namespace FreakData {
	public class Helmet : FreakItem {
		public override int Price {
			get {
				return 20;
			}
		}

		public override Enums.FreakItem ID {
			get {
				return Enums.FreakItem.Helmet;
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
