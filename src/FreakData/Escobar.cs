/*
 * Defines the Escobar episode's fixed data: checkpoints, rewards, resource paths, terrain numbers
 * and its own camera colour. The constructor builds the base checkpoint list and a single
 * premium-credit reward. Available and BossBeaten only store into the base fields, and endless
 * mode follows the boss flag. Unlike Communism, CreditsReward and PremiumCreditsReward return 0
 * instead of constants.
 */
using UnityEngine;
using FreakData;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FreakData
{
	public class Escobar: Episode
	{		
		/// <summary>
		/// Returned by reference through TerrainSettings; it differs from Communism only in the
		/// second value, 8 instead of 12.
		/// </summary>
		private float[] terrainSettings = new float[] {8.0f,8.0f,4.0f,10.0f};
		
		public Escobar ()
		{
			_checkpoints = BellariaUtils. CreateBaseCheckpoints( Enums.Episode.Escobar, Constants.ESCOBAR_CHECKPOINT_COUNT );
			// The only episode reward is 200 premium credits.
			EpisodeRewards = new List<Reward>{
				new PremiumCreditsReward(200)
			};
		}
		
		public override Enums.Episode Code 
		{ get { return Enums.Episode.Escobar; } }

		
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
		/// Tied to the boss flag, so beating the boss also unlocks endless mode.
		/// </summary>
		public override bool EndlessAvailable
			{ get { return this._bossBeaten; } }
		
		
		public override int BossStarRequirements
			{ get { return Constants.ESCOBAR_BOSS_STAR_REQUIREMENTS; } } // 8 missions * 3 stars = 24
		

		
		public override List<CheckpointData> Checkpoints
		{ get { return _checkpoints; }  set{ _checkpoints = value;} }
		
		
		/// <summary>
		/// Both completion rewards are 0, so any payout comes from EpisodeRewards alone.
		/// </summary>
		public override int CreditsReward
		{ get { return 0; } }
		
		public override int FuelCost
		{ get { return Constants.ESCOBAR_FUEL_COST; } }
		
		public override int PremiumCreditsReward
		{ get { return 0; } }
		
		public override string LevelFolder 
		{
			get { return "Episodes/Escobar/Levels"; }
		}
		
		public override string AmbientPath 
		{
			get { return "Sounds/Ambience/ghetto_jump_excitement"; }
		}
		
		public override string MusicPath 
		{
			get { return "Sounds/GameplayMusic/Colombiano"; }
		}
		
		public override string BossMusicPath 
		{
			get { return "Sounds/GameplayMusic/Colombiano_boss"; }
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
			get { return "Episodes/Escobar/Art"; }
		}
		
		public override string MaterialPath 
		{
			get { return "Episodes/Escobar/Materials"; }
		}
		
		public override string ObjectPath 
		{
			get { return "Episodes/Escobar/Objects"; }
		}
		
		public override string MapChildPath
		{
			get { return "Map Holder/Episode 5"; }
		}
		
		/// <summary>
		/// Overrides the base camera colour with a fully opaque one; the base default has an alpha
		/// of 5/255.
		/// </summary>
		public override Color mainCameraColor {
			get {
				return new Color( 0.6f, 0.06f, 0.29f, 1.0f );
			}
		}

		public override float[] TerrainSettings 
		{
			get { return this.terrainSettings; }
		}
	}
}
