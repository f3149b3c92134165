/*
 * Supplies the Ghetto episode's settings as fixed overrides of Episode, plus three values that can
 * change. The constructor builds seven base checkpoints and the EpisodeRewards list once.
 * Available, BossBeaten and Checkpoints are then read and written through their backing fields.
 * EndlessAvailable has no field of its own and follows BossBeaten.
 */
using System.Collections.Generic;

namespace FreakData
{
    public class Ghetto : Episode
    {
        public Ghetto()
        {
            // Seven checkpoints are created once, and the Checkpoints getter returns this same
            // list.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints (Enums.Episode.Ghetto, Constants.GHETTO_CHECKPOINT_COUNT);
            // The list holds three rewards: a VehicleReward built with 2, 15000 credits and 25
            // premium credits. The credit amounts equal the CreditsReward and PremiumCreditsReward
            // values below.
            EpisodeRewards = new List<Reward>{
                new VehicleReward((int)Enums.Vehicle.Third),
                new CreditsReward(15000),
                new PremiumCreditsReward(25),
            } ;
        }

        public override Enums.Episode Code
        {
            get 
            { 
                return Enums.Episode.Ghetto; 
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
        /// Derived from _bossBeaten, so it has no setter and cannot be opened apart from beating
        /// the boss.
        /// </summary>
        public override bool EndlessAvailable
        {
            get
            {
                return _bossBeaten;
            }
        }

        public override int BossStarRequirements
        {
            get
            {
                return Constants.GHETTO_BOSS_STAR_REQUIREMENTS;
            }
        }

        public override string LevelFolder
        {
            get
            {
                return "Episodes/Ghetto/Levels";
            }
        }

        public override string AmbientPath
        {
            get
            {
                return "Sounds/Ambience/ghetto_jump_excitement";
            }
        }

        public override string MusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/ghetto";
            }
        }

        public override string BossMusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/ghetto_boss";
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
                return "Episodes/Ghetto/Art";
            }
        }

        public override string MaterialPath
        {
            get
            {
                return "Episodes/Ghetto/Materials";
            }
        }

        public override string ObjectPath
        {
            get
            {
                return "Episodes/Ghetto/Objects";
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
                return Constants.GHETTO_CREDITS_REWARD;
            }
        }

        /// <summary>
        /// Costs 1 fuel, the same as Hillbilly; Scifi and NorvaVel cost 2.
        /// </summary>
        public override int FuelCost
        {
            get
            {
                return Constants.GHETTO_FUEL_COST;
            }
        }

        public override int PremiumCreditsReward
        {
            get
            {
                return Constants.GHETTO_PREMIUM_CREDITS_REWARD;
            }
        }

        public override string MapChildPath
        {
            get
            {
                return "Map Holder/Episode 2";
            }
        }
    
        /// <summary>
        /// Returns the field itself, so a caller that edits an element alters this instance's
        /// terrain for all later reads.
        /// </summary>
        public override float[] TerrainSettings
        {
            get
            {
                return terrainSettings;
            }
        }

        /// <summary>
        /// Has four entries like every episode's array, so readers can index 0 to 3 on any episode.
        /// </summary>
        private float[] terrainSettings = new float[4]{ 8, 2, 0.5f, 24 };
    }
}
