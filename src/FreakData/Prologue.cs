/*
 * Supplies the Prologue episode's settings with every cost and reward at zero. The star
 * requirement, credits, premium credits and fuel cost are all 0, and the boss music and map child
 * paths are empty strings. The constructor does no work, and checkpoints are produced on every
 * read of Checkpoints instead of being stored. Available and BossBeaten still use their backing
 * fields, and EndlessAvailable follows BossBeaten as in the other episodes.
 */
using System.Collections.Generic;

namespace FreakData
{
    public class Prologue : Episode
    {
        /// <summary>
        /// Left empty: no checkpoint list or EpisodeRewards is built here, unlike the other
        /// episodes.
        /// </summary>
        public Prologue()
        {
        }

        public override Enums.Episode Code
        {
            get
            {
                return Enums.Episode.Prologue;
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
        /// 0 stars, so this requirement is met with none.
        /// </summary>
        public override int BossStarRequirements
        {
            get
            {
                return 0;
            }
        }

        public override string LevelFolder
        {
            get
            {
                return "Episodes/Prologue/Levels";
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
                return string.Empty;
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

        /// <summary>
        /// Each get calls CreateBaseCheckpoints with a count of 1 and returns that result directly;
        /// it does not read _checkpoints.
        /// </summary>
        public override List<CheckpointData> Checkpoints
        {
            get
            {
                return BellariaUtils.CreateBaseCheckpoints(Enums.Episode.Prologue, 1);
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
                return 0;
            }
        }

        /// <summary>
        /// The only episode shown that costs no fuel.
        /// </summary>
        public override int FuelCost
        {
            get
            {
                return 0;
            }
        }

        public override int PremiumCreditsReward
        {
            get
            {
                return 0;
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
                return "Episodes/Prologue/Objects";
            }
        }

        /// <summary>
        /// An empty string, where the other episodes return a Map Holder path.
        /// </summary>
        public override string MapChildPath
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The same colour as NorvaVel: Color(0, 0, 0, 0), black with zero alpha.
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
        /// Holds the same values as NorvaVel but is a separate array per instance, so changing
        /// one does not touch the other.
        /// </summary>
        private float[] terrainSettings = new float[4]{ 16, 2, 0.25f, 48 };
    }
}
