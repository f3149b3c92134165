/*
 * Catalogue entry for the second vehicle, using the LowRider prefab and path and a 300 premium
 * base price. It has the same upgrade table values as BatManCar. Its max-upgrade skill raises the
 * game-wide token multiplier by 0.1, and deactivation lowers it by the same amount.
 */
using System.Collections.Generic;

namespace FreakData {
	public class GhettoCar : Vehicle {
		/// <summary>
		/// Five credit steps from 10000 to 30000 in increments of 5000, then 25 premium credits.
		/// </summary>
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[] {
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 10000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 15000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 20000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 25000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 30000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.PremiumCredits, 25f)
		};

		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}

		public override string PrefabName {
			get {
				return "LowRider";
			}
		}

		public override int BasePrice {
			get {
				return 300;
			}
		}

		public override int BaseUpgradePrice {
			get {
				return 6000;
			}
		}

		public override string LanguageKey {
			get {
				return "Vehicle.Second";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.SecondDescription";
			}
		}

		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				return new GhettoSettings ();
			}
		}

		public override string Path {
			get {
				return "Vehicles/LowRider";
			}
		}

		public override float MinRpm {
			get {
				return 0.27f;
			}
		}

		public override float MaxRpm {
			get {
				return 0.5f;
			}
		}

		public override string EngineSoundPath {
			get {
				return "Sounds/Engine Sounds/lowrider";
			}
		}

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Second;
		}



		public override void ActivateMaxUpgradeSkill () {
			// Adds to a shared static value, so activations and deactivations must match one to
			// one. For example, two activations and one deactivation leave 0.1 extra. Float adding
			// and subtracting of 0.1 may leave a tiny remainder.
			GameManager.TokenMagnification += .1f;
		}

		public override void DeactivateMaxUpgradeSkill () {
			GameManager.TokenMagnification -= .1f;
		}

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.SecondAbility";
			}
		}
	}
}
