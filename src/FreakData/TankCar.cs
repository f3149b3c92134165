/*
 * Catalogue entry for the fourth vehicle, the tank, with a 600 premium base price and a credit
 * table rising 10000 per step. Its max-upgrade skill adds 0.1 to each extra magnification, and
 * deactivation zeroes them all.
 */
using System.Collections.Generic;

namespace FreakData {
	public class TankCar : Vehicle {
		/// <summary>
		/// Credit steps run from 20000 to 60000, then 40 premium credits.
		/// </summary>
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[] {
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 20000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 30000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 40000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 50000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 60000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.PremiumCredits, 40f)
		};

		/// <summary>
		/// This returns the same array instance on every call, so a caller that writes into it
		/// changes this car's price table.
		/// </summary>
		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}

		public override string PrefabName {
			get {
				return "Tank";
			}
		}

		/// <summary>
		/// 600 is in premium credits, as CreditType below says.
		/// </summary>
		public override int BasePrice {
			get {
				return 600;
			}
		}

		/// <summary>
		/// This matches the first entry of upgradePrices, 20000 credits.
		/// </summary>
		public override int BaseUpgradePrice {
			get {
				return 20000;
			}
		}

		public override string LanguageKey {
			get {
				return Constants.VEHICLE_FOURTH_LANGUAGE_KEY;
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return Constants.VEHICLE_FOURTH_DESCRIPTION_KEY;
			}
		}

		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}

		/// <summary>
		/// Each read builds a new TankSettings.
		/// </summary>
		public override BaseCarSettings CarSettings {
			get {
				return new TankSettings ();
			}
		}

		public override string Path {
			get {
				return Constants.COMMUNISM_VEHICLE_PATH;
			}
		}

		/// <summary>
		/// The tank's rpm range runs from 0.15 to 0.5.
		/// </summary>
		public override float MinRpm {
			get {
				return 0.15f;
			}
		}

		public override float MaxRpm {
			get {
				return 0.5f;
			}
		}

		public override string EngineSoundPath {
			get {
				return Constants.FOURTH_CAR_SOUND;
			}
		}

		/// <summary>
		/// Fourth is the code CarGraphic checks when adding the middle wheel.
		/// </summary>
		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Fourth;
		}

		/// <summary>
		/// Nothing guards repeat calls, so activating twice raises each magnification by 0.2.
		/// </summary>
		public override void ActivateMaxUpgradeSkill () {
			SpeedExtraMagnification += .1f;
			SpinExtraMagnification += .1f;
			SuspensionExtraMagnification += .1f;
			TireExtraMagnification += .1f;
		}

		public override void DeactivateMaxUpgradeSkill () {
			initMagnification();
		}

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return Constants.VEHICLE_FOURTH_ABILITY_KEY;
			}
		}
	}
}
