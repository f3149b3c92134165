/*
 * A single-use power-up priced 10. Its count is 1 once bought and 0 otherwise.
 */
namespace FreakData {
	public class ExtraTime : FreakItem {
		public override Enums.FreakItem ID {
			get {
				return Enums.FreakItem.ExtraTime;
			}
		}

		public override int MaxCount {
			get {
				return 1;
			}
		}

		public override int Price {
			get {
				return 10;
			}
		}

		public override int Count {
			get {
				return this.Bought ? 1 : 0;
			}
		}
	}
}
