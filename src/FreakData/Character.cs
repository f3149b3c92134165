//@summary
//abstract super class that defines the requirements for all chracter objects
//@args None
//@return None

using System.Collections.Generic;
using UnityEngine;

namespace FreakData
{
	//A base Character class.
	public abstract class Character
	{		
		protected bool 		bought;
		/// <summary>
		/// Thresholds that move the character to its next skill level; they must stay in ascending
		/// order for CurrentSkillLevel to work.
		/// </summary>
		public List<int> 	SkillLevels = new List<int> { 5, 10, 20, 100 };
		
		//Public Getter/Setters for the class
		
		private int	currentLevel;
		private int	currentSkillLevel;

		public abstract Enums.Character ID {get;} // freak ID
		
		public abstract string path {get;} // gameobject path
		public abstract string menuPath {get;} // Path to where it should be in the menu (for heads)
		
		public abstract int[] ExpForUpgrade {get;} // how much exp it takes to level up to level n
		public abstract int MaxLevel {get;} // Max level possible
		
		public abstract string NameLanguageKey { get; }
		
		public abstract string DescriptionLanguageKey {get; }
		
		public abstract string CharacterSkillNameLanguageKye { get; }
		public virtual string Name{
			get{return Translatable.GetTranslation(NameLanguageKey);}
		}

		public virtual string Description{
			get{return Translatable.GetTranslation(DescriptionLanguageKey);}
		}
		
		public abstract string CharacterSkillDescriptionLanguageKey { get; }

		public virtual string CharacterSkillDescription{
			get{return Translatable.GetTranslation(CharacterSkillDescriptionLanguageKey);}
		}
		// ability description
		
		public abstract int BasePrice {get; } // set Base price,
		public abstract Enums.CreditType CreditType {get; } // set credit type
		
		public abstract Dictionary<int, int> 	UpgradePrice { get; } // set all prices for upgrade
		
		public virtual bool Bought {
			
			get 
			{
				return this.bought;
			}
			
			// Setting this to true always adds one to the character count, even when the character
			// was already bought; SetBought changes the flag without counting.
			set 
			{
				this.bought = value;
				if(value)
				{
					// The count goes to whichever stats counter exists, in the order menu, then
					// game, then the saved stats.
					if(StatsCounter_Menu.instance != null)
						StatsCounter_Menu.instance.AddCharacterCount();
					else if(StatsCounter.instance != null)
						StatsCounter.instance.AddCharacter();
					else {
						var stats = PlayerProgression.Stats;
						stats.CharacterCount++;
						PlayerProgression.Stats = stats;
					}
				}
			}
		}
		
		public void SetBought(bool _bought)
		{
			this.bought = _bought;
		}
		
		public int CurrentLevel
		{
			get 
			{
				return this.currentLevel;
			}
			set 
			{
				this.currentLevel = value;

				if(this.currentLevel > this.MaxLevel)
				{
					// Values above MaxLevel are clamped to it; values below zero are kept as
					// given.
					this.currentLevel = this.MaxLevel;
				}
			}
			
		}
		
		public int CurrentSkillLevel
		{
			get
			{
				// Index of the first threshold above the current level, e.g. level 12 gives 2; a
				// level of 100 or more gives -1.
				return SkillLevels.FindIndex(x=> x > CurrentLevel);
			}
		} // gets current skill level index ( useful for skill level upgrading )
		
		public int CurrentExp {get; set;}
		
		//Finds and return the exp required for the currentLevel Upgrade
		/// <summary>
		/// Currents the exp for.
		/// </summary>
		/// <returns>The exp for.</returns>
		/// <param name="level">Level.</param>
		public virtual int ExpForUpgradeByLevel(int level)
		{
			// level counts from 1, so level 1 reads ExpForUpgrade[0].
			return this.ExpForUpgrade[level-1];
		}
		
		/// <summary>
		/// Activates the character skill.
		/// </summary>
		public virtual void ActivateCharacterSkill() // Character Ability
		{
			Debug.Log(Name);
		}// character skill action (jump animation, NOS generation, extra time ect)
	
		
		// Deactivates Character ability
		public virtual void DeactivateCharacterSkill() 
		{	
			
		}// character skill action (jump animation, NOS generation, extra time ect)
		
		
	}
}
