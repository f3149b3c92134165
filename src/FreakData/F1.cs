/*
 * Catalogue entry for the eighth vehicle, with a 1000 premium base price and a credit upgrade
 * table rising 15000 per step. Buying it also marks gift pack 1003 bought when that pack exists
 * and the third character is owned. Its max-upgrade skill sets a flag on the shared GameEvents
 * instance, and deactivation clears it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FreakData {
	public class F1 : Vehicle {
		private KeyValuePair<Enums.CreditType,float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[]{
            new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,40000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,55000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,70000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,85000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.Credits,100000f),
			new KeyValuePair<Enums.CreditType, float>(Enums.CreditType.PremiumCredits,80f)
		};

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Eighth;
		}

        public override bool Bought
        {
            get { return base.Bought; }

            set
            {
                // The base setter runs first, so the automatic unlock check on the first eight
                // vehicles happens before the gift pack update.
                base.Bought = value;
                // Only a true value reaches the pack. Characters[2] needs at least three entries.
                // Setting false never clears the pack.
                if(value && GameInfo.getGiftPack(1003) != null && PlayerProgression.Characters != null && PlayerProgression.Characters[2].Bought) GameInfo.getGiftPack(1003).bought = true;
            }
        }

		public override string PrefabName {
			get {
				return "F1";
			}
		}

		public override string Path {
			get {
				return "Vehicles/F1Car";
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				return new F1Settings ();
			}
		}

		public override string LanguageKey {
			get {
				return "Vehicle.Eighth";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.EighthDescription";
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

		public override KeyValuePair<Enums.CreditType,float>[] UpgradePrices {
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
				return "Sounds/Engine Sounds/hovercar";
			}
		}

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.EighthAbility";
			}
		}

		public override void ActivateMaxUpgradeSkill () {
			// Sets rather than increments, so repeated activations are undone by a single
			// deactivation.
			GameEvents.instance.F1MaxUpgrade = true; 
		}

		public override void DeactivateMaxUpgradeSkill () {
			GameEvents.instance.F1MaxUpgrade = false; 
		}
	}
}
