/*
 * Supplies one episode's fixed settings through overrides of Episode: its code, star requirement,
 * resource paths, rewards, fuel cost, map node and terrain numbers. Only three things change at
 * run time: the Available and BossBeaten flags and the checkpoint list, which the constructor
 * fills once with five base checkpoints. EndlessAvailable reads the same field as BossBeaten, so
 * setting BossBeaten is what opens endless play. The terrain array belongs to the instance, and
 * every reader of it shares that one array.
 */
using System.Collections.Generic;

namespace FreakData {
    public class NorvaVel : Episode {
        public NorvaVel() {
            // Built once here, so Checkpoints returns the same list on every read; code that edits
            // that list changes this episode's checkpoints.
            _checkpoints = BellariaUtils.CreateBaseCheckpoints (Enums.Episode.NorvaVel, Constants.NORVAVEL_CHECKPOINT_COUNT);
        }

        public override Enums.Episode Code
        {
            get
            {
                return Enums.Episode.NorvaVel;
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
        /// There is no setter: it only reports _bossBeaten, so it turns true exactly when
        /// BossBeaten is set true.
        /// </summary>
        public override bool EndlessAvailable
        {
            get
            {
                return _bossBeaten;
            }
        }

        /// <summary>
        /// 28 is the highest star requirement among these episodes; Ghetto asks 15, Scifi 16 and
        /// Hillbilly 9.
        /// </summary>
        public override int BossStarRequirements
        {
            get
            {
                return Constants.NORVAVEL_BOSS_STAR_REQUIREMENTS;
            }
        }

        public override string LevelFolder
        {
            get
            {
                return "Episodes/NorvaVel/Levels";
            }
        }

        public override string AmbientPath
        {
            get
            {
                return "Sounds/Ambience/Circus_audience_excitement";
            }
        }

        public override string MusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/Circus_jazz";
            }
        }

        public override string BossMusicPath
        {
            get
            {
                return "Sounds/GameplayMusic/Hillbilly_boss";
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
                return Constants.NORVAVEL_CREDITS_REWARD;
            }
        }

        public override int FuelCost
        {
            get
            {
                return Constants.NORVAVEL_FUEL_COST;
            }
        }

        public override int PremiumCreditsReward
        {
            get
            {
                return Constants.NORVAVEL_PREMIUM_CREDITS_REWARD;
            }
        }

        public override string ArtPath
        {
            get
            {
                return "Episodes/Prologue/Art";
            }
        }

        public override string MaterialPath
        {
            get
            {
                return "Episodes/Prologue/Materials";
            }
        }

        public override string ObjectPath
        {
            get
            {
                return "Episodes/NorvaVel/Objects";
            }
        }

        public override string MapChildPath
        {
            get
            {
                return "Map Holder/Episode 6";
            }
        }

        /// <summary>
        /// All four components are 0, so the colour is black with zero alpha.
        /// </summary>
        public override UnityEngine.Color mainCameraColor
        {
            get
            {
                return new UnityEngine.Color (0, 0, 0, 0);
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
        /// The getter hands out this array itself, not a copy, so writing an element changes the
        /// settings for every later reader of this instance.
        /// </summary>
        private float[] terrainSettings = new float[4]{ 16, 2, 0.25f, 48 };
    }
}
