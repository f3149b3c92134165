/*
 * Catalogue entry for the ninth vehicle, with zero base and base-upgrade prices and the steepest
 * upgrade table. Its skill adds 0.25 to each of the four extra magnifications. Bought is a plain
 * auto-property, so buying this vehicle stores the flag without running the base setter's check on
 * the first eight vehicles.
 */
using System.Collections.Generic;

namespace FreakData
{
	public class DiggerCar:Vehicle
	{
		/// <summary>
		/// Credit steps rise by 20000, from 50000 to 130000. The last step costs 100 premium
		/// credits.
		/// </summary>
		KeyValuePair<Enums.CreditType,float>[] upgradePrices = new KeyValuePair<Enums.CreditType,float>[]{
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,50000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,70000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,90000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,110000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,130000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.PremiumCredits,100f)
		};

		public override Enums.Vehicle GetID ()
		{
			return Enums.Vehicle.Ninth;
		}

		public override string PrefabName {
			get {
				return "Digger";
			}
		}
		
		public override string Path {
			get {
				return "Vehicles/Digger";
			}
		}
		
		public override BaseCarSettings CarSettings {
			get {
				return new DiggerSettings();
			}
		}
		
		public override string LanguageKey {
			get {
				return "Vehicle.Ninth";
			}
		}
		
		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.NinthDescription";
			}
		}
		
		public override int BasePrice {
			get {
				return 0;
			}
		}

		public override KeyValuePair<Enums.CreditType,float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}
		
		public override int BaseUpgradePrice {
			get {
				return 0;
			}
		}
		
		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}
		
		public override float MinRpm {
			get {
				return 0.2f;
			}
		}
		
		public override float MaxRpm {
			get {
				return 0.9f;
			}
		}
		
		public override string EngineSoundPath {
			get {
				return "Sounds/Engine Sounds/communism";
			}
		}
		
		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.NinthAbility";
			}
		}

		public override void ActivateMaxUpgradeSkill(){
			// These add rather than set, so each activation without a deactivation in between
			// stacks another 0.25. For example, two calls give 0.5 on every track.
			SpeedExtraMagnification += .25f;
			SpinExtraMagnification += .25f;
			SuspensionExtraMagnification += .25f;
			TireExtraMagnification += .25f;
		}

		public override void DeactivateMaxUpgradeSkill(){
			// Zeroes all four values rather than subtracting, so any extra added from elsewhere is
			// cleared too.
			initMagnification();
		}

		/// <summary>
		/// Has its own storage, so the base bought field and the base getter are bypassed for this
		/// vehicle.
		/// </summary>
		public override bool Bought {
			get;
			set;
		}

	}
}
