/*
 * Supplies the Hillbilly episode's settings, and its constructor is the only one shown that sets
 * Available to true. The constructor also builds six base checkpoints and a two-entry
 * EpisodeRewards list. Everything else is a fixed override of Episode, with three exceptions.
 * Available, BossBeaten and Checkpoints pass through backing fields, and EndlessAvailable follows
 * BossBeaten.
 */
using System.Collections.Generic;

namespace FreakData
{
    public class Hillbilly : Episode
    {
        public Hillbilly()
        {
            _checkpoints = BellariaUtils.CreateBaseCheckpoints (Enums.Episode.Hillbilly, Constants.HILLBILLY_CHECKPOINT_COUNT);
            // Goes through the overridden setter into _available; without this line the episode
            // starts with whatever value _available already holds.
            Available = true;
            // Two rewards: 10000 credits, matching CreditsReward, and 50 premium credits.
            EpisodeRewards = new List<Reward>{
                new CreditsReward(10000),
                new PremiumCreditsReward(50),
            } ;
        }
        public override Enums.Episode Code
        {
            get 
            { 
                return Enums.Episode.Hillbilly; 
            }
        }

        public override bool Available
        {
            get
            {
                return _available;
            }

            set
            {
                _available = value;
            }
        }

        public override bool BossBeaten
        {
            get
            {
                return _bossBeaten;
            }

            set
            {
                _bossBeaten = value;
            }
        }

        public override bool EndlessAvailable
        {
            get
            {
                return _bossBeaten;
            }
        }

        /// <summary>
        /// 9 stars, the lowest requirement apart from Prologue's 0.
        /// </summary>
        public override int BossStarRequirements
        {
            get
            {
                return Constants.HILLBILLY_BOSS_STAR_REQUIREMENTS;
            }
        }

        public override string LevelFolder
        {
            get
            {
                return "Episodes/Hillbilly/Levels";
            }
        }

        public override string AmbientPath
        {
            get
            {
                return "Sounds/Ambience/hillbilly_audience_excitement";
            }
        }

        public override string MusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/Hillbilly";
            }
        }

        public override string BossMusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/Hillbilly_boss";
            }
        }

        /// <summary>
        /// Uses the gravel-named tyre and brake clips, while the other episodes shown use
        /// tyres_screeching and jarrutus_asfaltti.
        /// </summary>
        public override string TireEffectPath
        {
            get
            {
                return "Sounds/FX/suti_gravel";
            }
        }

        public override string BrakeEffectPath
        {
            get
            {
                return "Sounds/FX/jarrutus_gravel";
            }
        }
        public override string ArtPath
        {
            get
            {
                return "Episodes/Hillbilly/Art";
            }
        }

        public override string MaterialPath
        {
            get
            {
                return "Episodes/Hillbilly/Materials";
            }
        }

        public override string ObjectPath
        {
            get
            {
                return "Episodes/Hillbilly/Objects";
            }
        }

        /// <summary>
        /// The getter and setter both use _checkpoints, so assigning a new list replaces the six
        /// built in the constructor.
        /// </summary>
        public override List<CheckpointData> Checkpoints
        {
            get
            {
                return _checkpoints;
            }

            set
            {
                _checkpoints = value;
            }
        }

        public override int CreditsReward
        {
            get
            {
                return Constants.HILLBILLY_CREDITS_REWARD;
            }
        }

        public override int FuelCost
        {
            get
            {
                return Constants.HILLBILLY_FUEL_COST;
            }
        }

        public override int PremiumCreditsReward
        {
            get
            {
                return Constants.HILLBILLY_PREMIUM_CREDITS_REWARD;
            }
        }

        public override string MapChildPath
        {
            get
            {
                return "Map Holder/Episode 1";
            }
        }
        
        public override float[] TerrainSettings
        {
            get
            {
                return terrainSettings;
            }
        }

        /// <summary>
        /// TerrainSettings returns this array by reference, so edits made through the getter
        /// persist on this instance.
        /// </summary>
        private float[] terrainSettings = new float[4]{ 8, 12, 5, 8 };
    }
}
