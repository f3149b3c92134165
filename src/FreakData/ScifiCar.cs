/*
 * Catalogue entry for the third vehicle, using the HoverCar prefab, a 600 premium base price and a
 * credit table rising 7500 per step. When the magnet is not already enabled, its max-upgrade skill
 * listens for flips. Every time the shared flip counter reaches five, it enables the magnet on the
 * Head object and resets the counter. Reading CarSettings also zeroes the extra magnifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FreakData {
	public class ScifiCar : Vehicle {
		/// <summary>
		/// Credit steps run from 15000 to 45000, then 30 premium credits.
		/// </summary>
		private KeyValuePair<Enums.CreditType, float>[] upgradePrices = new KeyValuePair<Enums.CreditType, float>[] {
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 15000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 22500.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 30000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 37500.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.Credits, 45000.0f),
			new KeyValuePair<Enums.CreditType, float> (Enums.CreditType.PremiumCredits, 30f)
		};

		public override KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get {
				return this.upgradePrices;
			}
		}

		public override string PrefabName {
			get {
				return "HoverCar";
			}
		}

		public override int BasePrice {
			get {
				return 600;
			}
		}

		public override int BaseUpgradePrice {
			get {
				return 15000;
			}
		}

		public override string LanguageKey {
			get {
				return "Vehicle.Third";
			}
		}

		public override string DescriptionLanguageKey {
			get {
				return "Vehicle.ThirdDescription";
			}
		}

		public override Enums.CreditType CreditType {
			get {
				return Enums.CreditType.PremiumCredits;
			}
		}

		public override BaseCarSettings CarSettings {
			get {
				// A side effect on every read: any extra magnification set before this point is
				// cleared.
				initMagnification();
				return new ScifiSettings ();
			}
		}

		public override string Path {
			get {
				return "Vehicles/HoverCar";
			}
		}

		public override float MinRpm {
			get {
				return 0.15f;
			}
		}

		public override float MaxRpm {
			get {
				return 1.0f;
			}
		}

		public override string EngineSoundPath {
			get {
				return "Sounds/Engine Sounds/hovercar";
			}
		}

		public override Enums.Vehicle GetID () {
			return Enums.Vehicle.Third;
		}

		public override void ActivateMaxUpgradeSkill () {
			// If the magnet is already on, no handler is added. A later deactivation still resets
			// FlipCount.
			if (GameInfo.MagnetEnabled)
				return;
			GameEvents.whenFlip += CheckFlipCount;
		}

		private void CheckFlipCount () {
			// Reaching 5 counted flips triggers the magnet and restarts the count from 0.
			// FlipCount is a static on GameEvents, so every place that changes it affects this
			// check.
			if (GameEvents.FlipCount >= 5) {
				// FindObjectOfType searches the scene on each call and returns null when no Head
				// exists.
				UnityEngine.Object.FindObjectOfType<Head> ().EnableMagnetByCar ();
				GameEvents.FlipCount = 0;
			}
		}

		public override void DeactivateMaxUpgradeSkill () {
			// Removing a handler that was never added is allowed for C# events and changes
			// nothing.
			GameEvents.whenFlip -= CheckFlipCount;
			GameEvents.FlipCount = 0;
		}

		public override string MaxUpgradeSkillDescriptionKey {
			get {
				return "Vehicle.ThirdAbility";
			}
		}
	}
}
