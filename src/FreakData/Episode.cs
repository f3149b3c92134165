using UnityEngine;
using System.Collections.Generic;

namespace FreakData
{
	/// <summary>
	/// Data for one episode: its assets, rewards, costs and checkpoints; stars are worked out from
	/// the objectives that are done.
	/// </summary>
	public abstract class Episode
	{
		protected bool _available;
		protected bool _bossBeaten;
		protected List<CheckpointData> _checkpoints;

		public abstract Enums.Episode 		Code {get;}
		
		public abstract bool 				Available {get; set;}

		public float EndlessScore { get; set; }
		public abstract bool 				BossBeaten {get; set;}

		public abstract bool				EndlessAvailable {get;}
			
		public abstract int					BossStarRequirements { get; }
		
		public abstract List<CheckpointData> Checkpoints { get; set; }
		
		public List<Reward> EpisodeRewards;
		
		public abstract int CreditsReward {get;}
		public abstract int PremiumCreditsReward {get;}
		
		public abstract int FuelCost {get;}
		
		public abstract string LevelFolder { get; } // folder where all maps are stored
		
		public abstract string AmbientPath { get; } // path where all FX should be loaded from
		public abstract string MusicPath { get; } // path where the music should be loaded from
		public abstract string BossMusicPath { get; } // path where the boss music should be loaded from

		public abstract string TireEffectPath {get;} // path where tire effects should be loaded from
		public abstract string BrakeEffectPath {get;} // path where brake effects should be loaded from
		public abstract string ArtPath {get;} // path where art is
		public abstract string MaterialPath {get;} // path where materials are
		public abstract string ObjectPath {get;} // path where objects are
		
		public abstract string MapChildPath { get;} // path of the episode in the GameController object
		
		public virtual Color mainCameraColor {
			get {
				// The default camera colour has an alpha of only 5/255; Escobar overrides it.
				return new Color( 235.0f / 255.0f, 174.0f / 255.0f, 0.0f / 255.0f, 5.0f / 255.0f );
			}
		}
		public abstract float[] TerrainSettings { get; }
		
		/// <summary>
		/// Each objective that is done counts as one star, across all checkpoints.
		/// </summary>
		public virtual int GetStarsUnlocked () 
		{
			int stars = 0;
			foreach ( CheckpointData checkpoint in Checkpoints ) 
			{
				foreach ( Objective objective in checkpoint.Objectives ) 
				{
					if ( objective.Done ) 
					{
						stars++;
					}
				}
			}

			return stars;
		}
	}

}
