/*
 * A stackable power-up priced 20 that holds up to 99 shots in a private counter. Setting Buy
 * resets the counter to one shot.
 */
namespace FreakData {
	public class Spring : FreakItem {
		private int _shots;

		public override Enums.FreakItem ID {
			get {
				return Enums.FreakItem.Spring;
			}
		}

		public override int MaxCount {
			get {
				return 99;
			}
		}

		public override int Price {
			get {
				return 20;
			}
		}

		public override int Count {
			get {
				return this._shots;
			}
			set {
				// Negative values are clamped to zero. Values above MaxCount are stored as given.
				if (value >= 0) {
					this._shots = value;
				} else {
					this._shots = 0;
				}
			}
		}

		public override bool Buy {
			set {
				base.Buy = value;
				// This runs after the base setter whatever value was passed, so setting Buy to
				// false also leaves one shot.
				this.Count = 1;
			}
		}
	}
}
