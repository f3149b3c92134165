/*
 * Character definition for the Dude2 ID, loaded from the Girl resource paths and priced at 300
 * premium credits, with the same 20-step experience table and upgrade map as the other characters
 * here. Activating its skill adds extra health and lowers the current vehicle's suspension
 * magnification by amounts chosen by CurrentSkillLevel. Deactivating it resets the vehicle's
 * magnification through initMagnification.
 */
using UnityEngine;
using System.Collections.Generic;
namespace FreakData
{
	public class Dude2 : Character
	{
		private int[] expForUpgrade = new int[]{ 500, 1000, 2000, 3000, 4000, 6000, 8000, 10000, 12000, 15000, 18000, 21000, 24000, 28000, 32000, 36000, 40000, 45000, 50000, 50000 };
		/// <summary>
		/// Both skill tables have four entries and are indexed by CurrentSkillLevel, so valid
		/// levels are 0..3; level 2 gives +2 health and -0.1 suspension.
		/// </summary>
		private float[] SuspensionDown = new float[]{ 0f, -0.05f, -0.1f, -0.2f };
		private int[] ExtraHealth = new int[]{ 0, 1, 2, 3 };
		private Dictionary<int, int> upgradePrice = new Dictionary<int, int> () {
			{ 5, 50 },
			{ 10, 100 },
			{ 20, 200 },
		};

		public Dude2 ()
			: base ()
		{           
			this.CurrentLevel = 1;   
			this.Bought = false;      
		}

		public override Enums.Character ID
		{
			get
			{
				return Enums.Character.Dude2;
			}
		}

		public override string path
		{ 
			get { return "character/Girl"; }
		}

		public override string menuPath
		{ 
			get { return "character/Menu/menuGirl";}
		}

		public override int[] ExpForUpgrade
		{
			get { return expForUpgrade; }
		}
        
        public override int MaxLevel
        {
            get { return expForUpgrade.Length; }
        }

        public override string NameLanguageKey 
        {
            get { return "Character.Name2"; }
        }

        public override string DescriptionLanguageKey
        {
            get { return "Character.Intro2"; }
        }

        public override string CharacterSkillNameLanguageKye
        {
            get { return "Character.Ability2"; }
        }

        public override string CharacterSkillDescriptionLanguageKey
        {
            get { return "Character.Ability2Lv"; }
        }
        
        public override int BasePrice 
        {
            get { return 300; }
        }

		public override Enums.CreditType CreditType 
		{
			get {return Enums.CreditType.PremiumCredits; }
		}

		public override Dictionary<int,int> UpgradePrice
		{
			get { return upgradePrice; }
		}

		public override void ActivateCharacterSkill ()
		{
			IngameCharacterController.health += this.ExtraHealth[this.CurrentSkillLevel];
			GameInfo.CurrentVehicle.SuspensionExtraMagnification += this.SuspensionDown[this.CurrentSkillLevel];
			return;
		}

		public override void DeactivateCharacterSkill ()
		{
			// Only the vehicle magnification is reset here; the health added at activation is left
			// as it is.
			GameInfo.CurrentVehicle.initMagnification ();
		}
	}
}
