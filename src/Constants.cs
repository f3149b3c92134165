/*
 * Holds the game's fixed values in one class: setting key strings, scene names, asset and folder
 * paths, colours, per-episode tuning numbers, localisation keys, and purchase and ad limits. Every
 * member is static, either a compile-time const or a static field, so callers read it as
 * Constants.NAME without an instance. Per-episode values come in parallel sets named by episode,
 * and the string arrays list Tip, Message and Map keys in a fixed order. Nothing here computes or
 * checks anything, so keeping related values consistent rests on the values themselves.
 */
using UnityEngine;

public class Constants
{
	// Internal versioning constants [MOBILE]
	public const string SERIALIZATION_VERSION = "1.0";
	/// <summary>
	/// These are consts, so their values are copied into each compiled caller; changing one takes
	/// effect in a caller only after that caller is rebuilt.
	/// </summary>
	public const string SERIALIZATION_STRING = "SERIALIZATION";
	public const string ENCRYPTED = "ENCRYPTED";

	public const string SALAISUUS_1_0_0 = "SECRET_PLACEHOLDER";

	/// Scene names
	public const string CUTSCENE = "CutScene";
	public const string PRELOADER_SCENE = "PreloaderScene";
	public const string SPLASH_SCENE = "SplashScene";
	public const string MENU_SCENE = "MenuScene";
	public const string GAME_SCENE = "GameScene";
	public const string DAILY_SCENE = "DailyScene";
    public const string INIT_SCENE = "InitScene";

    // Bellaria
    public const string PROLOGUE_SHOWN = "PROLOGUE_SHOWN";
    /// <summary>
    /// A .NET date format string; it yields eight digits (year, then month, then day), so two such
    /// strings sort and compare in date order.
    /// </summary>
    public const string BELLARIA_DATE = "yyyyMMdd";

    // Menu
    public const string CREDITS = "CREDITS";
    public const string PREMIUM_CREDITS = "PREMIUM_CREDITS";

    /// <summary>
    /// Color is a struct, and C# allows const only for primitives and strings, so the colours are
    /// static fields; they are not readonly, so any code can reassign them for every reader.
    /// </summary>
    public static Color FADE_COLOR = new Color( 0.5f, 0.5f, 0.5f, 1f );

	/// Colors for feedback
	public static Color DENIED_COLOR = new Color( 1f, 0f, 0f );
	public static Color GRANTED_COLOR = new Color( 0f, 1f, 0f );

	/// Color of red text
	public static Color TEXT_RED = new Color( 0.9f, 0.26f, 0.09f, 1f );
	public static Color TEXT_WHITE = new Color( 1f, 1f, 1f );

	/// <summary>
	/// Text forms of a boolean flag; ordinary string equality is case-sensitive, so "true" does not
	/// equal TRUE.
	/// </summary>
	public const string TRUE = "TRUE";
	public const string FALSE = "FALSE";

	public const string SFX_ENABLED = "SFX_ENABLED";
	public const string MUSIC_ENABLED = "MUSIC_ENABLED";

	public const string VEHICLES = "VEHICLES";
	public const string PROGRESS_EPISODE = "PROGRESS_EPISODE";
	public const string PROGRESS_CHECKPOINT = "PROGRESS_CHECKPOINT";
	public const string PROGRESS_EPISODE_CHECKPOINT = "PROGRESS_EPISODE_CHECKPOINT";

	public const string HD_PREFIX = "-HD";
	public const string SD_PREFIX = "-SD";

	public const string IOS_PLATFORM_PREFIX = "IOS";
	public const string ANDROID_PLATFORM_PREFIX = "ANDROID";

	public const string CURRENT_LANGUAGE = "CURRENT_LANGUAGE";

	/// <summary>
	/// The same value as Earth gravity in metres per second squared, negative so that it points
	/// down the y axis.
	/// </summary>
	public const float NORMAL_GRAVITY = -9.81f;
	public const float DISTANCE_DIVIDER = 10f;

	/// <summary>
	/// Six counts the episode sets below from Hillbilly to NorvaVel; Enums.Episode has seven
	/// members because it also counts Prologue.
	/// </summary>
	public const int EPISODE_MAX_COUNT = 6;
	public const int VEHICLE_MAX_COUNT = 10;
	/// <summary>
	/// With VEHICLE_MIN_UPGRADE at 1 and this top at 7, a vehicle has seven upgrade levels if both
	/// ends count.
	/// </summary>
	public const int VEHICLE_TOP_UPGRADE = 7;
	public const int VEHICLE_MIN_UPGRADE = 1;

	/// Multiplier for fuel spent in boss mode so that current tank doesn't equal one boss level
	public const int HILLBILLY_FUEL_COST = 1;
	public const int GHETTO_FUEL_COST = 1;
	/// <summary>
	/// From Scifi on, the multiplier doubles: Hillbilly and Ghetto cost 1 and the four later
	/// episodes cost 2.
	/// </summary>
	public const int SCIFI_FUEL_COST = 2;
	public const int COMMUNISM_FUEL_COST = 2;
	public const int ESCOBAR_FUEL_COST = 2;
	public const int NORVAVEL_FUEL_COST = 2;

	/// levels per episode
	public const int HILLBILLY_CHECKPOINT_COUNT = 6;
	/// <summary>
	/// Counts rise by one per episode from Hillbilly's 6 to Escobar's 10, then drop to 5 for
	/// NorvaVel; all six together come to 45.
	/// </summary>
	public const int GHETTO_CHECKPOINT_COUNT = 7;
	public const int SCIFI_CHECKPOINT_COUNT = 8;
	public const int COMMUNISM_CHECKPOINT_COUNT = 9;
	public const int ESCOBAR_CHECKPOINT_COUNT = 10;
	public const int NORVAVEL_CHECKPOINT_COUNT = 5;

	/// start boss level each episode reward
	public const int HILLBILLY_CREDITS_REWARD = 10000;
	public const int HILLBILLY_PREMIUM_CREDITS_REWARD = 10;

	public const int GHETTO_CREDITS_REWARD = 15000;
	public const int GHETTO_PREMIUM_CREDITS_REWARD = 25;

	public const int SCIFI_CREDITS_REWARD = 20000;
	public const int SCIFI_PREMIUM_CREDITS_REWARD = 50;

	public const int COMMUNISM_CREDITS_REWARD = 30000;
	public const int COMMUNISM_PREMIUM_CREDITS_REWARD = 75;

	public const int ESCOBAR_CREDITS_REWARD = 40000;
	public const int ESCOBAR_PREMIUM_CREDITS_REWARD = 100;

	public const int NORVAVEL_CREDITS_REWARD = 50000;
	public const int NORVAVEL_PREMIUM_CREDITS_REWARD = 125;

	/// boss star level needed for episode

	public const int HILLBILLY_BOSS_STAR_REQUIREMENTS = 9;
	public const int GHETTO_BOSS_STAR_REQUIREMENTS = 15;
	public const int SCIFI_BOSS_STAR_REQUIREMENTS = 16;
	public const int COMMUNISM_BOSS_STAR_REQUIREMENTS = 21;
	public const int ESCOBAR_BOSS_STAR_REQUIREMENTS = 24;
	public const int NORVAVEL_BOSS_STAR_REQUIREMENTS = 28;

	/// <summary>
	/// Eleven localisation keys in alphabetical order, so valid indices run from 0 to 10. The array
	/// is a mutable static field, so any code can replace its entries for every reader.
	/// </summary>
	public static string[] Tips = new string[]{
		"Tip.Boost",
		"Tip.ChangeCar",
		"Tip.Default",
		"Tip.Headphone",
		"Tip.Helmet",
		"Tip.NutsFlight",
		"Tip.SlowSpeedAccidents",
		"Tip.Speed",
		"Tip.Upgrade",
		"Tip.UpgradeEvenly",
		"Tip.WatchHead"
	};

	public static string[] RandomMessages = new string[]{
		"Message.Chuck",
		"Message.WatchHead",
		"Message.CircusThisWay"

	};

	/// <summary>
	/// Seven keys in the same order as Enums.Episode, so Maps[(int)Enums.Episode.Scifi] is index 3,
	/// "Map.Scifi".
	/// </summary>
	public static string[] Maps = new string[]{
		"Map.Prologue",
		"Map.Hillbilly",
		"Map.Ghetto",
		"Map.Scifi",
		"Map.Communism",
		"Map.Escobar",
		"Map.NorvaVel"
	};

	public const float LEVEL_START_OFFSET = 45f;
	public const int FUEL_REFILL_TIME = 5;
	public const int VIDEO_AD_INTERVAL = 6;


	public const int ADS_UNTIL_FORCED = 3;

	/// HILLBILLY Engine Sound
	public const string FIRST_CAR_SOUND = "Sounds/Engine Sounds/hillbilly";
	/// ROWDY RONNIE Engine Sound
	public const string SECOND_CAR_SOUND = "Sounds/Engine Sounds/lowrider";
	/// HOPPER Engine Sound
	public const string THIRD_CAR_SOUND = "Sounds/Engine Sounds/hovercar";
	/// THE RED MENACE Engine Sound
	public const string FOURTH_CAR_SOUND = "Sounds/Engine Sounds/communism";
	/// PABLO'S HEAP Engine Sound
	public const string FIFTH_CAR_SOUND = "Sounds/Engine Sounds/sugar_engine";
	 /// DOLAN Engine Sound
	public const string SIXTH_CAR_SOUND = "Sounds/Engine Sounds/313";


	/// <summary>
	/// Nine name keys, one for each of the nine Enums.Vehicle members, First to Ninth; the
	/// description and ability key sets below follow the same pattern.
	/// </summary>
	public const string VEHICLE_FIRST_LANGUAGE_KEY = "Vehicle.First";
	public const string VEHICLE_SECOND_LANGUAGE_KEY = "Vehicle.Second";
	public const string VEHICLE_THIRD_LANGUAGE_KEY = "Vehicle.Third";
	public const string VEHICLE_FOURTH_LANGUAGE_KEY = "Vehicle.Fourth";
	public const string VEHICLE_FIFTH_LANGUAGE_KEY = "Vehicle.Fifth";
	public const string VEHICLE_SIXTH_LANGUAGE_KEY = "Vehicle.Sixth";
	public const string VEHICLE_SEVENTH_LANGUAGE_KEY = "Vehicle.Seventh";
	public const string VEHICLE_EIGHTH_LANGUAGE_KEY = "Vehicle.Eighth";
	public const string VEHICLE_NINTH_LANGUAGE_KEY = "Vehicle.Ninth";

	public const string VEHICLE_FIRST_DESCRIPTION_KEY = "Vehicle.FirstDescription";
	public const string VEHICLE_SECOND_DESCRIPTION_KEY = "Vehicle.SecondDescription";
	public const string VEHICLE_THIRD_DESCRIPTION_KEY = "Vehicle.ThirdDescription";
	public const string VEHICLE_FOURTH_DESCRIPTION_KEY = "Vehicle.FourthDescription";
	public const string VEHICLE_FIFTH_DESCRIPTION_KEY = "Vehicle.FifthDescription";
	public const string VEHICLE_SIXTH_DESCRIPTION_KEY = "Vehicle.SixthDescription";
	public const string VEHICLE_SEVENTH_DESCRIPTION_KEY = "Vehicle.SeventhDescription";
	public const string VEHICLE_EIGHTH_DESCRIPTION_KEY = "Vehicle.EighthDescription";
	public const string VEHICLE_NINTH_DESCRIPTION_KEY = "Vehicle.NinthDescription";

	public const string VEHICLE_FIRST_ABILITY_KEY = "Vehicle.FirstAbility";
	public const string VEHICLE_SECOND_ABILITY_KEY = "Vehicle.SecondAbility";
	public const string VEHICLE_THIRD_ABILITY_KEY = "Vehicle.ThirdAbility";
	public const string VEHICLE_FOURTH_ABILITY_KEY = "Vehicle.FourthAbility";
	public const string VEHICLE_FIFTH_ABILITY_KEY = "Vehicle.FifthAbility";
	public const string VEHICLE_SIXTH_ABILITY_KEY = "Vehicle.SixthAbility";
	public const string VEHICLE_SEVENTH_ABILITY_KEY = "Vehicle.SeventhAbility";
	public const string VEHICLE_EIGHTH_ABILITY_KEY = "Vehicle.EighthAbility";
	public const string VEHICLE_NINTH_ABILITY_KEY = "Vehicle.NinthAbility";

	/// <summary>
	/// The names match Enums.CarUpgrade, but there Suspension comes before Tires, so the order here
	/// does not follow that enum.
	/// </summary>
	public const string UPGRADE_TOPSPEED_LANGUAGE_KEY = "Upgrade.TopSpeed";
	public const string UPGRADE_SPIN_LANGUAGE_KEY = "Upgrade.Spin";
	public const string UPGRADE_TIRES_LANGUAGE_KEY = "Upgrade.Tires";
	public const string UPGRADE_SUSPENSION_LANGUAGE_KEY = "Upgrade.Suspension";

	/// Prologue ambient sound
	public const string PROLOGUE_AMBIENT = "Sounds/Ambience/Circus_audience_excitement";
	/// Hillbilly ambient sound
	public const string HILLBILLY_AMBIENT = "Sounds/Ambience/hillbilly_audience_excitement";
	/// Ghetto ambient sound
	public const string GHETTO_AMBIENT = "Sounds/Ambience/ghetto_jump_excitement";
	/// Scifi ambient sound
	public const string SCIFI_AMBIENT = "Sounds/Ambience/scifi_air";
	/// Communism ambient sound
	public const string COMMUNISM_AMBIENT = "Sounds/Ambience/dictator_alarm";
	/// Escobar ambient sound
	public const string ESCOBAR_AMBIENT = "Sounds/Ambience/ghetto_jump_excitement";
	/// Norvavel ambient sound
	public const string NORVAVEL_AMBIENT = "Sounds/Ambience/Circus_audience_excitement";
	/// Prologue music
	public const string PROLOGUE_MUSIC = "Sounds/GameplayMusic/Circus_jazz";
	/// Hillbilly music
	public const string HILLBILLY_MUSIC = "Sounds/GameplayMusic/Hillbilly";
	/// Hillbilly boss music
	public const string HILLBILLY_BOSS_MUSIC = "Sounds/GameplayMusic/Hillbilly_boss";
	/// Ghetto music
	public const string GHETTO_MUSIC = "Sounds/GameplayMusic/ghetto";
	/// Ghetto boss music
	public const string GHETTO_BOSS_MUSIC = "Sounds/GameplayMusic/ghetto_boss";
	/// Scifi music
	public const string SCIFI_MUSIC = "Sounds/GameplayMusic/scifi2_demo";
	/// Scifi boss music
	public const string SCIFI_BOSS_MUSIC = "Sounds/GameplayMusic/scifi_boss";
	/// Communism music
	public const string COMMUNISM_MUSIC = "Sounds/GameplayMusic/dictator";
	/// Communism boss music
	public const string COMMUNISM_BOSS_MUSIC = "Sounds/GameplayMusic/dictator_boss";
	/// Escobar music
	public const string ESCOBAR_MUSIC = "Sounds/GameplayMusic/Colombiano";
	/// Escobar boss music
	public const string ESCOBAR_BOSS_MUSIC = "Sounds/GameplayMusic/Colombiano_boss";

	/// Sound for driving in gravel
	public const string GRAVEL_EFFECT = "Sounds/FX/suti_gravel";
	/// Sound for driving in asphalt
	public const string ASPHALT_EFFECT = "Sounds/FX/tyres_screeching";
	/// Braking in gravel
	public const string GRAVEL_BRAKE_EFFECT = "Sounds/FX/jarrutus_gravel";
	/// Braking in asphalt
	public const string ASPHALT_BRAKE_EFFECT = "Sounds/FX/jarrutus_asfaltti";

	/// Sounds for killing destructables
	public const string PROLOGUE_DESTRUCTABLE = "Sounds/FX/FX_haystack";
	/// <summary>
	/// All four destructable sounds point to the same haystack asset; changing one constant leaves
	/// the others playing the old sound.
	/// </summary>
	public const string HILLBILLY_DESTRUCTABLE = "Sounds/FX/FX_haystack";
	public const string GHETTO_DESTRUCTABLE = "Sounds/FX/FX_haystack";
	public const string SCIFI_DESTRUCTABLE = "Sounds/FX/FX_haystack";

	/// <summary>
	/// Each episode folder is written out again in full inside its Levels, Art, Objects and
	/// Materials paths below, so renaming an episode folder means editing every one of those
	/// literals.
	/// </summary>
	public const string PROLOGUE_FOLDER = "Episodes/Prologue";
	public const string HILLBILLY_FOLDER = "Episodes/Hillbilly";
	public const string GHETTO_FOLDER = "Episodes/Ghetto";
	public const string SCIFI_FOLDER = "Episodes/Scifi";
	public const string COMMUNISM_FOLDER = "Episodes/Communism";
	public const string ESCOBAR_FOLDER = "Episodes/Escobar";
	public const string NORVAVEL_FOLDER = "Episodes/NorvaVel";

	public const string PROLOGUE_LEVELS_FOLDER = "Episodes/Prologue/Levels";
	public const string HILLBILLY_LEVELS_FOLDER = "Episodes/Hillbilly/Levels";
	public const string GHETTO_LEVELS_FOLDER = "Episodes/Ghetto/Levels";
	public const string SCIFI_LEVELS_FOLDER = "Episodes/Scifi/Levels";
	public const string COMMUNISM_LEVELS_FOLDER = "Episodes/Communism/Levels";
	public const string ESCOBAR_LEVELS_FOLDER = "Episodes/Escobar/Levels";
	public const string NORVAVEL_LEVELS_FOLDER = "Episodes/NorvaVel/Levels";
	public const string GAME_TITLE = "大头赛车";

	public const string LAST_REFUEL = "LAST_REFUEL";

	public const string PROLOGUE_ART_FOLDER = "Episodes/Prologue/Art";
	public const string HILLBILLY_ART_FOLDER = "Episodes/Hillbilly/Art";
	public const string GHETTO_ART_FOLDER = "Episodes/Ghetto/Art";
	public const string SCIFI_ART_FOLDER = "Episodes/Scifi/Art";
	public const string COMMUNISM_ART_FOLDER = "Episodes/Communism/Art";
	public const string ESCOBAR_ART_FOLDER = "Episodes/Escobar/Art";
	public const string NORVAVEL_ART_FOLDER = "Episodes/NorvaVel/Art";

	public const string PROLOGUE_OBJECTS_FOLDER = "Episodes/Prologue/Objects";
	public const string HILLBILLY_OBJECTS_FOLDER = "Episodes/Hillbilly/Objects";
	public const string GHETTO_OBJECTS_FOLDER = "Episodes/Ghetto/Objects";
	public const string SCIFI_OBJECTS_FOLDER = "Episodes/Scifi/Objects";
	public const string COMMUNISM_OBJECTS_FOLDER = "Episodes/Communism/Objects";
	public const string ESCOBAR_OBJECTS_FOLDER = "Episodes/Escobar/Objects";
	public const string NORVAVEL_OBJECTS_FOLDER = "Episodes/NorvaVel/Objects";

	/// <summary>
	/// Ten paths, named by vehicle model rather than by episode; the count equals
	/// VEHICLE_MAX_COUNT.
	/// </summary>
	public const string HILLBILLY_VEHICLE_PATH = "Vehicles/Hillbilly";
	public const string GHETTO_VEHICLE_PATH = "Vehicles/LowRider";
	public const string SCIFI_VEHICLE_PATH = "Vehicles/HoverCar";
	public const string COMMUNISM_VEHICLE_PATH = "Vehicles/Tank";
	public const string ESCOBAR_VEHICLE_PATH = "Vehicles/Escobar";
	public const string DOLAN_VEHICLE_PATH = "Vehicles/Dolan";
	public const string DIGGER_VEHICLE_PATH = "Vehicles/Digger";
	public const string BATMANCAR_VEHICLE_PATH = "Vehicles/BatmanCar";
	public const string F1_VEHICLE_PATH = "Vehicles/F1Car";
	public const string PANDACAR_VEHICLE_PATH = "Vehicles/PandaCar";

	public const string PROLOGUE_MATERIAL_FOLDER = "Episodes/Prologue/Materials";
	public const string HILLBILLY_MATERIAL_FOLDER = "Episodes/Hillbilly/Materials";
	public const string GHETTO_MATERIAL_FOLDER = "Episodes/Ghetto/Materials";
	public const string SCIFI_MATERIAL_FOLDER = "Episodes/Scifi/Materials";
	public const string COMMUNISM_MATERIAL_FOLDER = "Episodes/Communism/Materials";
	public const string ESCOBAR_MATERIAL_FOLDER = "Episodes/Escobar/Materials";
	public const string NORVAVEL_MATERIAL_FOLDER = "Episodes/NorvaVel/Materials";

	/// <summary>
	/// These names begin with a slash, so they are joined to a directory by plain string
	/// concatenation. Path.Combine would treat them as rooted paths and discard the directory.
	/// </summary>
	public const string PLAYER_DATA_FILE = "/playerdata.dat";
	public const string PLAYER_TEST_DATA_FILE = "/playertestdata.dat";
	public const string GAME_DATA_FILE = "/gamedata.dat";
	/// <summary>
	/// Slashes at both ends let a directory be prefixed and a file name appended with plain
	/// concatenation.
	/// </summary>
	public const string GHOST_CAR_PATH = "/GhostCars/";

	public const string ACHIEVEMENT_FRONT_FLIP_ID = "FrontFlip";
	public const string ACHIEVEMENT_BACK_FLIP_ID = "BackFlip";
	public const string ACHIEVEMENT_DEATH_ID = "Death";
	public const string ACHIEVEMENT_AIR_TIME_ID = "AirTime";
	public const string ACHIEVEMENT_METERS_TRAVELLED_ID = "MetersTravelled";
	/// <summary>
	/// The prefix ends with a dot, so prefix + ACHIEVEMENT_FRONT_FLIP_ID gives a dotted identifier
	/// ending in "FrontFlip".
	/// </summary>
	public const string ACHIEVEMENT_ID_START = "com.talvino.ach.";

	/// <summary>
	/// Six culture codes; "zh-CHS" is the .NET name for Simplified Chinese. The order and members
	/// differ from Enums.Language, which starts with Auto and has no German entry, so an index into
	/// one does not select the matching entry of the other.
	/// </summary>
	public static string[] AvailableLanguages = new string[]{ "en", "fi", "es", "ru" , "de" ,"zh-CHS"};
	public const int CreditUpgradeRate = 4;
	public const int PremiumCreditUpgradeCost = 300;

	/// <summary>
	/// These strings appear to be purchase type labels; IAP_FULLFUEL, IAP_1FULLFUEL and IAP_1FUEL
	/// below differ only by their "1" prefix and "full" part, so each must be matched exactly.
	/// </summary>
	public const string IAP_GEM = "GEM";
	public const string IAP_COIN = "COIN";

	public const string IAP_FULLFUEL = "fullfuel";
	public const string IAP_1FULLFUEL = "1fullfuel";
	public const string IAP_1FUEL = "1fuel";
    /// <summary>
    /// The daily caps on ad views are fuel 10, and gem, coin and victory 5 each.
    /// </summary>
    public const int FUEL_AD_TIME_PERDAY = 10;
    public const int GEM_AD_TIME_PERDAY = 5;
    public const int COIN_AD_TIME_PERDAY = 5;
    public const int VICTORY_AD_TIME_PERDAY = 5;

    /// <summary>
    /// With these rewards and the daily caps above, ads can give at most 10 fuel, 5 × 10 = 50 gems,
    /// and 5 × 10000 = 50000 coins per day.
    /// </summary>
    public const int FUEL_AD_REWARD = 1;
    public const int GEM_AD_REWARD = 10;
    public const int COIN_AD_REWARD = 10000;

    /// <summary>
    /// Three free spins plus ten ad spins allow at most 13 spins of the wheel per day.
    /// </summary>
    public const int SPIN_WHELL_FREE_TIME_PERDAY = 3;
    public const int SPIN_WHELL_AD_TIME_PERDAY = 10;
    public const int MENU_SHARE_REWARD = 100;
}
