/*
 * Catalogue entry for the seventh vehicle, with a 1000 premium base price and a credit table that
 * starts at 30000 and rises 15000 per step. Buying it also marks gift pack 1002 bought when that
 * pack exists. Its max-upgrade skill sets a take-hit flag on the shared GameEvents instance, and
 * deactivation clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FreakData {
	public class PandaCar : Vehicle {
		/// <summary>
		/// Credit steps run from 30000 to 90000, then 60 premium credits.
		/// </summary>
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[] {
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 30000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 45000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 60000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 75000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 90000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.PremiumCredits, 60f)
		};

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Seventh;
		}

        public override bool Bought
        {
            get { return base.Bought; }

            set
            {
                // The base setter runs first, so the automatic unlock check happens before the
                // gift pack update.
                base.Bought = value;
                // Only a true value touches the pack, and getGiftPack is called twice. Setting
                // false leaves the pack bought.
                if(value && GameInfo.getGiftPack(1002) != null) GameInfo.getGiftPack(1002).bought = true;
            }
        }

		public override string PrefabName {
			get {
				return "PandaCar";
			}
		}

		public override string Path {
			get {
				return "Vehicles/PandaCar";
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				return new PandaCarSettings ();
			}
		}

		public override string LanguageKey {
			get {
				return "Vehicle.Seventh";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.SeventhDescription";
			}
		}

		public override int BasePrice {
			get {
				return 1000;
			}
		}

		public override int BaseUpgradePrice {
			get {
				return 50000;
			}
		}

		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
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
				return 0.5f;
			}
		}

		public override string EngineSoundPath {
			get {
				// Shares its engine sound clip with HillbillyCar.
				return "Sounds/Engine Sounds/hillbilly";
			}
		}

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.SeventhAbility";
			}
		}

		public override void ActivateMaxUpgradeSkill () {
			// An assignment, not a counter, so any number of activations is undone by one
			// deactivation.
			GameEvents.instance.PandaCarTakeHit = true; 
		}

		public override void DeactivateMaxUpgradeSkill () {
			GameEvents.instance.PandaCarTakeHit = false; 
		}
	}
}
