/*
 * Defines the Communism episode's fixed data: checkpoints, rewards, resource paths and terrain
 * numbers, mostly taken from Constants or string literals. The constructor builds the base
 * checkpoint list and the reward list. Available and BossBeaten only store into the base fields,
 * and endless mode follows the boss flag. The camera colour is not overridden, so the base default
 * applies.
 */
using UnityEngine;
using System.Xml.Serialization;
using FreakData;
using System.Collections.Generic;

namespace FreakData
{
	public class Communism: Episode
	{		
		/// <summary>
		/// Four values handed out by TerrainSettings; the same array is returned each time, so a
		/// caller's edits persist.
		/// </summary>
		private float[] terrainSettings = new float[] {8.0f,12.00f,5f,10.0f};


		public Communism ()
		{
			_checkpoints = BellariaUtils.CreateBaseCheckpoints( Enums.Episode.Communism, Constants.COMMUNISM_CHECKPOINT_COUNT );
			// In order: the Ladda vehicle, 30000 credits and 75 premium credits. This list is
			// separate from the CreditsReward and PremiumCreditsReward constants.
			EpisodeRewards = new List<Reward> {
				new VehicleReward( (int)Enums.FreakCar.Ladda ),
				new CreditsReward( 30000 ),
				new PremiumCreditsReward( 75 )
			};
		}
		
		public override Enums.Episode Code 
		{ get { return Enums.Episode.Communism; } }
		

		
		public override bool Available 
			{ 
				get 
				{
					return this._available;
				}
				set 
				{
					this._available = value;
				}
			}
		
		public override bool BossBeaten 
		{ 
			get 
			{
				return this._bossBeaten;
			}
			set 
			{
				this._bossBeaten = value;
			}
		}
		
		/// <summary>
		/// No separate flag, so setting BossBeaten true also opens endless mode.
		/// </summary>
		public override bool EndlessAvailable
			{ get { return this._bossBeaten; } }
		
		
		public override int BossStarRequirements
			{ get { return Constants.COMMUNISM_BOSS_STAR_REQUIREMENTS; } } // 7 missions * 3 stars = 21
		


		/// <summary>
		/// The setter replaces the constructor-built list; the base GetStarsUnlocked counts Done
		/// objectives in whichever list is set.
		/// </summary>
		public override List<CheckpointData> Checkpoints
			{ get { return _checkpoints; }  set{ _checkpoints = value;} }
		
		
		public override int CreditsReward
		{ get { return Constants.COMMUNISM_CREDITS_REWARD; } }
		
		public override int FuelCost
		{ get { return Constants.COMMUNISM_FUEL_COST; } }
		
		public override int PremiumCreditsReward
		{ get { return Constants.COMMUNISM_PREMIUM_CREDITS_REWARD; } }
		
		public override string LevelFolder 
		{
			get { return "Episodes/Communism/Levels"; }
		}
		
		public override string AmbientPath 
		{
			get { return "Sounds/Ambience/dictator_alarm"; }
		}
		

		public override string MusicPath 
		{
			get { return "Sounds/GameplayMusic/dictator"; }
		}
		
		public override string BossMusicPath 
		{
			get { return "Sounds/GameplayMusic/dictator_boss"; }
		}

		public override string TireEffectPath 
		{
			get { return "Sounds/FX/suti_gravel"; }
		}
		
		public override string BrakeEffectPath 
		{
			get { return "Sounds/FX/jarrutus_gravel"; }
		}
		
		public override string ArtPath 
		{
			get { return "Episodes/Communism/Art"; }
		}
		
		public override string MaterialPath 
		{
			get { return "Episodes/Communism/Materials"; }
		}

		public override string ObjectPath 
		{
			get { return "Episodes/Communism/Objects"; }
		}
		
		/// <summary>
		/// Names this episode's child under the map holder, numbered 4 here.
		/// </summary>
		public override string MapChildPath 
		{
			get { return "Map Holder/Episode 4"; }
		}
		
		public override float[] TerrainSettings 
		{
			get { return this.terrainSettings; }
		}
		
	}
}
