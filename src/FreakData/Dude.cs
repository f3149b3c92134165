/*
 * Character definition for the Dude ID: resource paths, language keys, a 20-entry experience table
 * (so MaxLevel is 20), a base price of 0 in premium credits, and an upgrade price map keyed 5, 10,
 * 20. Activating its skill adds a per-level amount from BoosterAdd to Car.FartingTime.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FreakData
{
    public class Dude : Character
    {
        /// <summary>
        /// MaxLevel is read from this array's length, so adding or removing an entry changes the
        /// level cap.
        /// </summary>
        private int[] expForUpgrade = new int[] {500, 1000, 2000, 3000, 4000, 6000, 8000, 10000, 12000, 15000, 18000, 21000, 24000, 28000, 32000, 36000, 40000, 45000, 50000, 50000};
        private Dictionary<int, int> upgradePrice = new Dictionary<int, int>() {
			{ 5, 50 },
			{ 10, 100 },
			{ 20, 200 },
		};

		/// <summary>
		/// Indexed by CurrentSkillLevel, so that level must stay within 0..3; level 0 adds nothing.
		/// </summary>
		private float[] BoosterAdd = new float[]{ 0f, 2f, 3f, 5f };

        public Dude()
            : base()
        {                        
            this.CurrentLevel = 1;           
            this.Bought = false;
        }

        public override bool Bought
        {
            get
            {
                return bought;
            }
            set
            {
                bought = value;
            }
        }

        public override Enums.Character ID
        {
            get
            {
                return Enums.Character.Dude;
            }
        }

        public override string path
        {
            get { return "character/Dude"; }
        }

        public override string menuPath
        { 
			get { return "character/Menu/MenuDude";}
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
            get { return "Character.Name1"; }
        }

        public override string DescriptionLanguageKey
        {
            get { return "Character.Intro1"; }
        }

        public override string CharacterSkillNameLanguageKye
        {
            get { return "Character.Ability1"; }
        }

        public override string CharacterSkillDescriptionLanguageKey
        {
			get { return "Character.Ability1Lv"; }
        }
        
		public override int BasePrice {
			get { return 0; }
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
			// Adds to the current value instead of setting it: at skill level 2, each call adds 3
			// to whatever FartingTime already holds.
			Car.FartingTime += BoosterAdd[CurrentSkillLevel];
			return;
		}
    }
}
