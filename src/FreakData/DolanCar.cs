/*
 * Catalogue entry that reuses the sixth vehicle's ID, language keys, upgrade prices, RPM range and
 * engine sound, with its own prefab, path and settings. It does not override the skill members, so
 * activation keeps the base no-op and the skill description key is empty.
 */
using System.Collections.Generic;

namespace FreakData {
	public class DolanCar : Vehicle {
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new BatManCar ().UpgradePrices;

		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}

		public override string PrefabName {
			get {
				return "Dolan";
			}
		}

		public override int BasePrice {
			get {
				return 0;
			}
		}

		public override int BaseUpgradePrice {
			get {
				return 5000;
			}
		}

		public override string LanguageKey {
			get {
				return "Vehicle.Sixth";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.SixthDescription";
			}
		}

		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				return new DolanSettings ();
			}
		}

		public override string Path {
			get {
				return "Vehicles/Dolan";
			}
		}

		public override float MinRpm {
			get {
				return 0.2f;
			}
		}

		public override float MaxRpm {
			get {
				return 0.5f;
			}
		}

		public override string EngineSoundPath {
			get {
				return "Sounds/Engine Sounds/313";
			}
		}

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Sixth;
		}
	}
}
