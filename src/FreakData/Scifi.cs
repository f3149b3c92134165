/*
 * Supplies the Scifi episode's settings as fixed overrides of Episode. The constructor builds
 * eight base checkpoints, the most of any episode shown, and a three-entry EpisodeRewards list.
 * Available, BossBeaten and Checkpoints pass through backing fields. EndlessAvailable reads the
 * BossBeaten field and has no setter.
 */
using System.Collections.Generic;

namespace FreakData
{
    public class Scifi : Episode
    {
        public Scifi()
        {
            // Eight checkpoints are stored once; the getter returns this same list, and the setter
            // can swap it for another.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints (Enums.Episode.Scifi, Constants.SCIFI_CHECKPOINT_COUNT);
            // Holds a CharacterReward built with 1, then 20000 credits and 50 premium credits.
            // These are the same credit figures that the CreditsReward and PremiumCreditsReward
            // overrides return.
            EpisodeRewards = new List<Reward>{
                new CharacterReward((int)Enums.Character.Dude2),
                new CreditsReward(20000),
                new PremiumCreditsReward(50),
            } ;
        }
        public override Enums.Episode Code
        {
            get 
            { 
                return Enums.Episode.Scifi; 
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

        /// <summary>
        /// True only after BossBeaten has been set true, since both read _bossBeaten.
        /// </summary>
        public override bool EndlessAvailable
        {
            get
            {
                return _bossBeaten;
            }
        }

        /// <summary>
        /// 16 stars: one more than Ghetto's 15 and fewer than NorvaVel's 28.
        /// </summary>
        public override int BossStarRequirements
        {
            get
            {
                return Constants.SCIFI_BOSS_STAR_REQUIREMENTS;
            }
        }

        public override string LevelFolder
        {
            get
            {
                return "Episodes/Scifi/Levels";
            }
        }

        public override string AmbientPath
        {
            get
            {
                return "Sounds/Ambience/scifi_air";
            }
        }

        public override string MusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/scifi2_demo";
            }
        }

        public override string BossMusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/scifi_boss";
            }
        }

        public override string TireEffectPath
        {
            get
            {
                return "Sounds/FX/tyres_screeching";
            }
        }

        public override string BrakeEffectPath
        {
            get
            {
                return "Sounds/FX/jarrutus_asfaltti";
            }
        }

        public override string ArtPath
        {
            get
            {
                return "Episodes/Scifi/Art";
            }
        }

        public override string MaterialPath
        {
            get
            {
                return "Episodes/Scifi/Materials";
            }
        }

        public override string ObjectPath
        {
            get
            {
                return "Episodes/Scifi/Objects";
            }
        }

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
                return Constants.SCIFI_CREDITS_REWARD;
            }
        }

        /// <summary>
        /// 2 fuel, double Hillbilly's and Ghetto's cost.
        /// </summary>
        public override int FuelCost
        {
            get
            {
                return Constants.SCIFI_FUEL_COST;
            }
        }

        public override int PremiumCreditsReward
        {
            get
            {
                return Constants.SCIFI_PREMIUM_CREDITS_REWARD;
            }
        }

        /// <summary>
        /// Map Holder/Episode 3, while Hillbilly uses 1, Ghetto 2 and NorvaVel 6.
        /// </summary>
        public override string MapChildPath
        {
            get
            {
                return "Map Holder/Episode 3";
            }
        }

        /// <summary>
        /// Hands back the stored array, so writes through it change what later reads see.
        /// </summary>
        public override float[] TerrainSettings
        {
            get 
            {
                return terrainSettings;
            }
        }

        private float[] terrainSettings = new float[4]{ 8, 8, 4, 10 };
    }
}
