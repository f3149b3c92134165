/*
 * Catalogue entry for the first vehicle, owned from construction, with a zero base price and the
 * cheapest upgrade table. Its max-upgrade skill adds 0.05 to each extra magnification, and
 * deactivation zeroes them all.
 */
using System.Collections.Generic;

namespace FreakData {
	public class HillbillyCar : Vehicle {
		/// <summary>
		/// Credit steps rise by 2500, from 5000 to 15000. The last step costs 20 premium credits.
		/// </summary>
		private KeyValuePair<Enums.CreditType,float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[]{
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,5000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,7500f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,10000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,12500f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,15000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.PremiumCredits,20f)
		};

		public HillbillyCar () {
			// This goes through the base setter. The progression list may still be null or shorter
			// than nine here, which the setter's guard tolerates.
			Bought = true;
		}

		public override KeyValuePair<Enums.CreditType,float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}

		public override string PrefabName {
			get {
				return "Hillbilly";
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
				return "Vehicle.First";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.FirstDescription";
			}
		}

		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				return new HillbillySettings ();
			}
		}

		public override string Path {
			get {
				return "Vehicles/Hillbilly";
			}
		}

		public override float MinRpm {
			get {
				return 0.15f;
			}
		}

		public override float MaxRpm {
			get {
				return 0.35f;
			}
		}

		public override string EngineSoundPath {
			get {
				return "Sounds/Engine Sounds/hillbilly";
			}
		}

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.First;
		}
		
		
		
		public override void ActivateMaxUpgradeSkill () {
			// These are additive, so repeated activation stacks. For example, three calls give
			// 0.15 on each track.
			SpeedExtraMagnification += .05f;
			SpinExtraMagnification += .05f;
			SuspensionExtraMagnification += .05f;
			TireExtraMagnification += .05f;
		}
		
		public override void DeactivateMaxUpgradeSkill () {
			// Zeroes rather than subtracting, which also drops any extra from other sources.
			initMagnification();
		}
		
		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.FirstAbility";
			}
		}
	}
}
