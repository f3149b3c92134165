/*
 * Groups all the game's enums as nested types of one Enums class, plus FreakCar, which gives
 * Vehicle members role names. Most enums number their members from 0 in declaration order, so
 * inserting or reordering a member changes the integer that any stored or cast value maps to.
 * TerrainLength, ObjectivesCompleted and NotificationType set explicit numbers instead.
 */
using UnityEngine;

public class Enums {

	// Define all enums used in the game here

	public enum SpriteLayer {
		/// <summary>
		/// The values run from Background at 0 to Foreground at 15, in declaration order.
		/// </summary>
		Background,
		StuffBehindRoad,
		Coins,
		Road,
		StuffFrontOfRoad,
		RoadActiveObjects,
		StuffBehindBoss,
		BossBody,
		BossCar,
		StuffFrontOfBoss,
		StuffBehindPlayer,
		PlayerBody,
		PlayerCar,
		StuffFrontOfPlayer,
		RoadForegroundStaticObjects,
		Foreground
	}

	public enum BlockType {
		Noise,
		Generated,
		Drawn
	}

	public enum ClockFormat {
		Basic,
		WatchClock,
		Casual
	}

	public enum BlockLength {
		Short,
		Medium,
		Long
	}

	public enum StatsTab {
		Achievements,
		Stats
	}

	public enum TerrainLength {
		/// <summary>
		/// Each length doubles the previous one.
		/// </summary>
		Short = 32768, // 2^15
		Medium = 65536, // 2^16
		Long = 131072 // 2^17
	}

	public enum OptionsTab {
		Options,
		Services,
		Credits
	}

	public enum GUIPosition {
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public enum AndroidFamily {
		Two,
		Four
	}

	public enum ObjectivesCompleted {
		/// <summary>
		/// These values are single bits meant to be combined, e.g. First | Third = 5. The enum has
		/// no [Flags] attribute, so ToString on 5 prints "5" rather than member names.
		/// </summary>
		None = 0,
		First = 1,
		Second = 2,
		Third = 4,
		Fourth = 8,
		Fifth = 16
	}

	public enum CreditType {
		All,
		Credits,
		PremiumCredits
	}

	public enum Objective {
		None,
		Completed,
		FastTime,
		NoDamage,
		BallSackCount
	}

	public enum TimeScale {
		Slow,
		Normal
	}

	public enum FreakItem {
		/// <summary>
		/// Members that share a name with Reward do not share its numbers: Helmet is 0 here but 9
		/// in Reward, so casting between the two enums changes the meaning.
		/// </summary>
		Helmet,
		GhostCar,
		PowerGrip,
		Boost,
		Magnet,
		Spring,
		ballon,
		ExtraTime,
	}
	public enum Window {
		Splash,
		CurtainOption,
		Start,
		Notice,
		EpisodeSelector,
		Garage,
		Characters,
		Signin,
		LevelPreview,
		Tuning,
		Game,
		Pause,
		Options,
		BuyDialog,
		Shop,
		Fuel,
		Retry,
		Result,
		Controls,
		Stats,
		Daily,
		UseGems,
		BuyGems,
		Rate,
		HowTo,
		Credits,
		QuitConfirmation,
		Dead,
		Victory,
		OutOfFuel,
		BossPreview,
		EndlessPreview,
		MainMenu,
		SpinWheel,
		Events
	}

	public enum CutScene {
		PreScene,
		AfterScene,
		/// <summary>
		/// Start is an alias with the same value, 0, as PreScene; ToString or Enum.GetName on 0 may
		/// return either name.
		/// </summary>
		Start = PreScene,
	}

	public enum Language {
		Auto,
		English,
		Finnish,
		Spanish,
		Russian,
		Italy,
		Chinese,
		Korean
	}

	public enum Event {
		LevelComplete,
		LevelThreeStar
	}

	public enum Achievement {
		FrontFlip,
		BackFlip,
		MetersTravelled,
		AirTime,
		Deaths,
		UseBoost,
		TakeHit,
		LevelStar,
		MaxUpgrade,
		BuyFreakStuff,
		CharacterCount,
		ChargeCount,
		MaxLevelCount,
	}

	public enum Character {
		Dude,
		Dude2,
		Dude3
	}

	public enum DeathType {
		TimeUp,
		Damage,
		Explode,
		BossLose
	}

	public enum CarUpgrade {
		TopSpeed,
		Spin,
		Suspension,
		Tires
	}

	public enum ScrollDirection {
		Horizontal,
		Vertical
	}

	public enum CarType {
		RearWheelDrive,
		FourWheelDrive,
		SixWheelDrive
	}

	public enum BuyDialog {
		Car,
		Upgrade,
		FreakStuff
	}

	public enum Vehicle {
		/// <summary>
		/// Nine members, numbered 0 to 8.
		/// </summary>
		First,
		Second,
		Third,
		Fourth,
		Fifth,
		Sixth,
		Seventh,
		Eighth,
		Ninth
	}

	// Vehicles named by their part in the game: the tutorial's starting car and the car the
	// Communism episode gives.
	public static class FreakCar {
		public const Vehicle RedBull = Vehicle.First;
		public const Vehicle Ladda = Vehicle.Fourth;
	}

	public enum Tab {
		Car,
		Character,
		FreakStuff
	}

	public enum UISounds {
		Default,
		Tab,
		Curtain,
		CashRegister,
		CheckpointChing,
		UpgradeSound,
		Gasoline,
		Splitter,
		Jingle,
		CheckpointJingle
	}

	public enum Direction {
		Left,
		Right,
		Up,
		Down
	}

	public enum Scene {
		Splash,
		Menu,
		Init,
		Preloader,
		Game,
		Daily,
		SpinWheel,
		CutScene
	}

	public enum Boss {
	    /// <summary>
	    /// Putting None first aligns the numbers with Episode: Boss.Hillbilly and Episode.Hillbilly
	    /// are both 1, up to NorvaVel at 6, and Episode.Prologue's 0 casts to None.
	    /// </summary>
	    None,
		Hillbilly,
		Ghetto,
		Scifi,
		Communism,
		Escobar,
		NorvaVel
	}

	public enum ItemType {
		Consumable,
		Durable
	}

	public enum Reward {
		None,
		Vehicle,
		Character,
		Credits,
		PremiumCredits,
		Ticket,
		Spring,
		Booster,
		Gas,
		Helmet,
		Magnet,
		ballon,
		ExtraTime
	}

	public enum Episode {
		Prologue,
		Hillbilly,
		Ghetto,
		Scifi,
		Communism,
		Escobar,
		NorvaVel
	}

	public enum GameMode {
		Normal,
		Challenge,
		Boss
	}

	public enum ScoreBoardType {
		Normal,
		Endless
	}

	public enum TutorialArrows {
		BrakeSpin,
		GasSpin,
		ShowBrake,
		ShowBoost,
		ShowSpring,
		CoinTrigger
	}

	public enum GraphicsQuality {
		HD,
		SD,
		Minimal
	}

	public enum NotificationType {
		/// <summary>
		/// The explicit values are spaced 100 apart, so reordering members does not change them.
		/// </summary>
		DailyChallenge = 100,
		Refilled = 200,
		BossAvailable = 300,
		LongTimeNoSee = 400,
	}
}
