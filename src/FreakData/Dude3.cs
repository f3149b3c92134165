/*
 * Character definition for the Dude3 ID, using the F1Driver resource paths and priced at 500
 * premium credits. Activation raises the current vehicle's speed magnification by a per-level
 * amount and sets GameEvents' extra invincible time to 3. Deactivation reverts both, resetting the
 * magnification through initMagnification and setting the invincible time to 0.
 */
using UnityEngine;
using System.Collections.Generic;
namespace FreakData
{
	public class Dude3 : Character
	{
		private int[] expForUpgrade = new int[]{ 500, 1000, 2000, 3000, 4000, 6000, 8000, 10000, 12000, 15000, 18000, 21000, 24000, 28000, 32000, 36000, 40000, 45000, 50000, 50000 };

        private Dictionary<int, int> upgradePrice = new Dictionary<int, int>() {
			{ 5, 50 },
			{ 10, 100 },
			{ 20, 200 },
		};

        /// <summary>
        /// Indexed by CurrentSkillLevel, valid 0..3; level 3 adds 0.15 to SpeedExtraMagnification.
        /// </summary>
        private float[] SpeedAdd = new float[] {0.0f, 0.05f, 0.1f, 0.15f };

		public Dude3 ()
			: base ()
		{           
            	this.CurrentLevel = 1;   
				this.Bought = false;        
		}

		public override Enums.Character ID
		{
			get
			{
				return Enums.Character.Dude3;
			}
		}

		public override string path
		{ 
			get { return "character/F1Driver"; }
		}

		public override string menuPath
		{ 
			get { return "character/Menu/MenuF1Driver";}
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
            get { return "Character.Name3"; }
        }

        public override string DescriptionLanguageKey
        {
            get { return "Character.Intro3"; }
        }

        public override string CharacterSkillNameLanguageKye
        {
            get { return "Character.Ability3"; }
        }

        public override string CharacterSkillDescriptionLanguageKey
        {
			get { return "Character.Ability3Lv"; }
        }
        
		public override int BasePrice {
			get { return 500; }
		}

		public override Enums.CreditType CreditType 
		{
			get {return Enums.CreditType.PremiumCredits; }
		}

		public override Dictionary<int, int> UpgradePrice 
		{
			get { return upgradePrice; }
		}

        public override void ActivateCharacterSkill()
        {           
            GameInfo.CurrentVehicle.SpeedExtraMagnification += SpeedAdd[CurrentSkillLevel];

            // Set to 3 whatever the skill level is.
            GameEvents.instance.ExtreInvincibleTime = 3;
        }
        
        public override void DeactivateCharacterSkill()
        {
            GameInfo.CurrentVehicle.initMagnification();

            GameEvents.instance.ExtreInvincibleTime = 0;
        }
	}
}
