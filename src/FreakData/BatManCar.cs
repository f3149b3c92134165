/*
 * Catalogue entry for the sixth vehicle, with a 600 premium-credit base price. Its upgrade table
 * has five credit steps rising by 5000, then one premium step of 25. At full upgrade its skill
 * raises an event on the shared GameEvents instance, and deactivation does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FreakData {
	public class BatManCar : Vehicle {
		/// <summary>
		/// Steps 0 to 4 cost credits and step 5 costs 25 premium credits. GetPriceForLevel indexes
		/// this array by position.
		/// </summary>
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[] {
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 10000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 15000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 20000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 25000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 30000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.PremiumCredits, 25f)
		};

		public override string PrefabName {
			get {
				return "BatManCar";
			}
		}

		public override int BasePrice {
			get {
				return 600;
			}
		}

		public override int BaseUpgradePrice {
			get {
				return 5000;
			}
		}

		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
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
				// A new settings object is built on every read.
				return new BatManCarSettings ();
			}
		}

		public override string Path {
			get {
				return "Vehicles/BatmanCar";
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

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.SixthAbility";
			}
		}

		public override void ActivateMaxUpgradeSkill () {
			// This goes through the singleton, so GameEvents.instance must exist when the skill is
			// activated.
			GameEvents.instance.BatmanCarMaxUpgrade ();
		}

		public override void DeactivateMaxUpgradeSkill () {
		}
	}
}
