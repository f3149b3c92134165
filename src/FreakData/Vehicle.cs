/*
 * Base for every vehicle in the catalogue. Subclasses supply identity, asset paths, prices, RPM
 * range and engine sound. This class keeps the purchase flag, four upgrade levels and four
 * extra-magnification values that max-upgrade skills raise. Setting any vehicle's Bought through
 * this class can unlock the ninth list entry once the first eight are owned. Skills come in
 * activate and deactivate pairs, and initMagnification zeroes the extra values.
 */
using System.Collections.Generic;

namespace FreakData {
	public abstract class Vehicle {
		private bool bought;
		/// <summary>
		/// Ratios between consecutive upgrade prices. The first four match the credit steps of the
		/// ten-thousand tables in subclasses, for example 10000 × 1.5 = 15000 and 15000 × 1.333 =
		/// 20000.
		/// </summary>
		public float[] UpgradePriceMultipliers = new float[] { 1.5f, 1.333333333333333f, 1.25f, 1.2f, 1.333333333333333f, 1.2f };
		/// <summary>
		/// Extra stat multipliers added by max-upgrade skills. initMagnification resets all four to
		/// zero.
		/// </summary>
		public float SpeedExtraMagnification,SpinExtraMagnification,SuspensionExtraMagnification,TireExtraMagnification;

		/// <summary>
		/// Every upgrade track starts at level 1. MaxUpgrade needs all four tracks to reach 7.
		/// </summary>
		public Vehicle() {
			TopSpeedUpgrades = Constants.VEHICLE_MIN_UPGRADE;
			TireUpgrades = Constants.VEHICLE_MIN_UPGRADE;
			SuspensionUpgrades = Constants.VEHICLE_MIN_UPGRADE;
			SpinUpgrades = Constants.VEHICLE_MIN_UPGRADE;
		}

		public abstract Enums.Vehicle GetID ();

		public abstract string PrefabName {
			get;
		}

		public abstract string Path {
			get;
		}

		public abstract BaseCarSettings CarSettings {
			get;
		}

		public virtual bool Bought {
			get {
				return bought;
			}
			// Stores the flag, then checks whether the first eight vehicles are all bought. The
			// null and count guards let this run during construction, before the progression list
			// exists or is full.
			set {
				bought = value;
				if(PlayerProgression.Vehicles!= null &&PlayerProgression.Vehicles.Count >= 9)
				{
					// GetRange(0, 8) covers indices 0 to 7. The vehicle at index 8 must override
					// Bought without calling this setter, or setting it here would re-enter this
					// same branch.
					Vehicle unboughtVehicle = PlayerProgression.Vehicles.GetRange(0,8).Find(x=> x.Bought == false);
					if(unboughtVehicle == null)
						PlayerProgression.Vehicles[8].Bought = true;
				}
			}
		}

		public abstract string LanguageKey {
			get;
		}

		public abstract string DescriptionLanguageKey {
			get;
		}

		public int TopSpeedUpgrades {
			get;
			set;
		}

		public int TireUpgrades {
			get;
			set;
		}

		public int SuspensionUpgrades {
			get;
			set;
		}

		public int SpinUpgrades {
			get;
			set;
		}

		public bool MaxUpgrade {
			get {
				// True only when the lowest of the four levels equals 7. For example, levels 7, 7,
				// 7, 6 give a minimum of 6 and so false.
				int min = UnityEngine.Mathf.Min (TopSpeedUpgrades, TireUpgrades, SuspensionUpgrades, SpinUpgrades);
				return min == Constants.VEHICLE_TOP_UPGRADE;
			}
		}

		public bool SkillEnable {
			get {
				return true;
			}
		}

		public abstract int BasePrice {
			get;
		}

		public abstract int BaseUpgradePrice {
			get;
		}

		public virtual string Name {
			get {
				// The name is looked up from LanguageKey on every read, so it follows the current
				// language.
				return Translatable.GetTranslation (LanguageKey, false);
			}
		}

		public virtual string Description {
			get {
				return Translatable.GetTranslation (DescriptionLanguageKey, false);
			}
		}

		public abstract Enums.CreditType CreditType {
			get;
		}

		public virtual float BounceForce {
			get {
				// Computed from the live Car.instance, which must exist: gravityScale × mass × 9,
				// minus 5 × vertical velocity. For example, scale 1, mass 2 and a fall at −4 give
				// 18 + 20 = 38.
				return Car.instance.rigidbody2D.gravityScale * Car.instance.rigidbody2D.mass * 9.0f + -Car.instance.transform.rigidbody2D.velocity.y * 5.0f;
			}
		}

		public abstract float MinRpm {
			get;
		}

		public abstract float MaxRpm {
			get;
		}

		public abstract string EngineSoundPath {
			get;
		}

		public abstract KeyValuePair<Enums.CreditType, float>[] UpgradePrices {
			get;
		}

		public virtual KeyValuePair<Enums.CreditType, float>[] Prices {
			get {
				// Defaults to the same array as UpgradePrices.
				return this.UpgradePrices;
			}
		}

		public virtual KeyValuePair<Enums.CreditType, float> GetPriceForLevel (int upgradeLevel) {
			// Indexes the upgrade table directly, so upgradeLevel must fall between 0 and the
			// table length minus 1. For six-entry tables that is 0 to 5.
			return this.UpgradePrices [upgradeLevel];
		}

		/// <summary>
		/// Does nothing by default. Subclasses override it to apply their skill and override
		/// DeactivateMaxUpgradeSkill to undo it.
		/// </summary>
		public virtual void ActivateMaxUpgradeSkill () {
		}

		public virtual void DeactivateMaxUpgradeSkill () {
		}

		public virtual string MaxUpgradeSkillDescriptionKey {
			get {
				return string.Empty;
			}
		}

		/// <summary>
		/// Zeroes all four extra magnifications. Some skills' deactivation and ScifiCar's settings
		/// getter call it.
		/// </summary>
		public virtual void initMagnification(){
			SpeedExtraMagnification = 0;
			SpinExtraMagnification = 0;
			SuspensionExtraMagnification = 0;
			TireExtraMagnification = 0;
		}
	}
}
