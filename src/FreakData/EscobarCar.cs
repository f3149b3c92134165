/*
 * Catalogue entry for the fifth vehicle, with a 300 premium base price and an upgrade table rising
 * 12500 per credit step. Its max-upgrade skill subscribes CheckBooster to the token event, but
 * only when this is the current vehicle. Each time the token total crosses another multiple of
 * 10000, one boost fires and updates the car, the character and the UI. Deactivation unsubscribes
 * the handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FreakData {
	public class EscobarCar : Vehicle {
		/// <summary>
		/// Counts how many 10000-token thresholds have already produced a boost. It is reset to
		/// zero on each activation.
		/// </summary>
		int BoosterTimes;
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[] {
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 25000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 37500.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 50000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 62500.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 75000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.PremiumCredits, 50f)
		};

		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}

		public override string PrefabName {
			get {
				return "Escobar";
			}
		}

		public override int BasePrice {
			get {
				return 300;
			}
		}

		public override int BaseUpgradePrice {
			get {
				return 25000;
			}
		}

		public override string LanguageKey {
			get {
				return "Vehicle.Fifth";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.FifthDescription";
			}
		}

		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				return new EscobarSettings ();
			}
		}

		public override string Path {
			get {
				return "Vehicles/Escobar";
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
				return "Sounds/Engine Sounds/sugar_engine";
			}
		}

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Fifth;
		}

		public override void ActivateMaxUpgradeSkill () {
			// A vehicle that is not being driven does not subscribe and keeps its counter.
			if (GameInfo.CurrentVehicle != this)
				return;
			// Each activation adds another subscription, so activations and deactivations must be
			// paired or CheckBooster runs more than once per token event.
			GameEvents.whenGetToken += CheckBooster; 
			BoosterTimes = 0; 
		}


		public void CheckBooster() {
			// Uses integer division. With 25000 tokens the quotient is 2, so when BoosterTimes is
			// 1 one boost fires and BoosterTimes becomes 2. Crossing two thresholds in one event
			// fires only one boost, and the next event catches up.
			if (GameEvents.instance.TokenCount / 10000 > BoosterTimes) {
				BoosterTimes++;
				Car.instance.IsFarting = true;
				IngameCharacterController.instance.FartFace();
				UIManagerGame.instance.HideFartButton (GameInfo.BoostCount);
			}
		}

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.FifthAbility";
			}
		}

		public override void DeactivateMaxUpgradeSkill () {
			GameEvents.whenGetToken -= CheckBooster;
		}

	}
}
