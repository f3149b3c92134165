/*
 * Builds the starting progress for a new player: the constructor sets level 1, empty wallets, a
 * full tank of 10, base vehicles, characters, episodes and items from BellariaUtils, two preset
 * gift packs, and daily refresh times at today's local midnight. Its members mostly share names
 * with the static PlayerProgression and with SerializablePlayerData.
 */
using System;
using System.Collections.Generic;
using FreakData;

public class BaseData
{
    public int Level;
    public int Experience;
    public int Credits;
    public int PremiumCredits;
    public int Fuel;
    public int MaxFuel;
    public bool TutorialCompleted;
    public bool ShopTutorialCompleted;
    public bool CharacterTutorialCompleted;
    public bool AchievementTutorialCompleted;
    public bool UnlimitedFuel;
    public bool Paid;
    public DateTime LastRefuel;
    public DateTime LastDailyChallenge;

    /// <summary>
    /// Members not set here, such as the tutorial flags, Paid, UnlimitedFuel and LastActiveVehicle,
    /// keep their default false or 0.
    /// </summary>
    public BaseData()
    {
        Level = 1;
        Experience = 0;

        Credits = 0;
        PremiumCredits = 0;
        Stats = new Stats();
  

        // Fuel starts equal to MaxFuel, so the tank is full, and LastRefuel is the local time of
        // construction.
        Fuel = 10;
        MaxFuel = 10;
        LastRefuel = DateTime.Now;

        CurrentActiveEpisode = 0;
        CurrentActiveCheckpoint = 0;

        Vehicles = BellariaUtils.CreateBaseVehicles();
        Characters = BellariaUtils.CreateBaseCharacters();
        Episodes = BellariaUtils.CreateBaseEpisodes();
        FreakItems = BellariaUtils.CreateFreakItems();
        // Reclaims starts empty, unlike the four lists built by BellariaUtils.
        Reclaims = new List<Reclaim>();
		// Each pack is keyed by the id also passed as its first constructor argument;
		// Dictionary.Add throws on a repeated key, so every preset needs its own id.
		GiftPacks = new Dictionary<int, GiftPack>();
		GiftPacks.Add (1002, new GiftPack(1002, new DateTime(2015,12,12), new DateTime(2066, 02, 02), GiftPack.cycleType.NoCycle, new DateTime(2015,12,12), new DateTime(2066, 02, 02), 1, 0));
		GiftPacks.Add (1003, new GiftPack(1003, new DateTime(2015,12,12), new DateTime(2066, 02, 02), GiftPack.cycleType.NoCycle, new DateTime(2015,12,12), new DateTime(2066, 02, 02), 1, 0));
       /* 签到、分享数据 */
        CurrentSigninDay = 0;
        TotalSigninDay = 0;
        // Now is read once so every refresh time below lands on the same day even if midnight
        // passes during the constructor; each is that day's 00:00, so a run at 15:40 gives 00:00
        // of the same date.
        DateTime thisdate = DateTime.Now;
        NextSignRefreshTime = new DateTime(thisdate.Year, thisdate.Month, thisdate.Day, 0, 0, 0);

        NextShareRewardRefreshTime = new DateTime(thisdate.Year, thisdate.Month, thisdate.Day, 0, 0, 0);

        AdTimesRefreshTime = new DateTime(thisdate.Year, thisdate.Month, thisdate.Day, 0, 0, 0);
        // The ad and spin counters and the share and review flags all start cleared.
        FuelADTimes = 0;
        GemADTimes = 0;
        CoinADTimes = 0;
        VictoryADTimes = 0;
        NextRefreshSpinTime = new DateTime(thisdate.Year, thisdate.Month, thisdate.Day, 0, 0, 0);
        FreeSpinCount = 0;
        ADSpinCount = 0;
        ShareFinished = false;

		GotComment = false;

        //for one yuan full fuel
        NextOneYuanFullFuelRefreshTime = new DateTime(thisdate.Year, thisdate.Month, thisdate.Day, 0, 0, 0);
    }

    public List<Vehicle> Vehicles { get; set; }
    public List<Character> Characters { get; set; }
    public List<FreakData.Episode> Episodes { get; set; }
    public List<FreakItem> FreakItems { get; set; }
    public List<Reclaim> Reclaims {get;set;}

    public int LastActiveVehicle { get; set; }
    public int LastActiveCharacter { get; set; }

    public int CurrentActiveEpisode { get; set; }
    public int CurrentActiveCheckpoint { get; set; }

    public Stats Stats { get; set; }
	public Dictionary<int, GiftPack> GiftPacks { get; set; }
    /* 签到、分享数据 */
    public int CurrentSigninDay { get; set; }
    public int TotalSigninDay { get; set; }
    public DateTime NextSignRefreshTime { get; set; }

    public DateTime NextShareRewardRefreshTime { get; set; }

	public DateTime NextInGameShareRewardRefreshTime { get; set; }

    public DateTime AdTimesRefreshTime { get; set; }
    public int FuelADTimes { get; set; }
    public int GemADTimes { get; set; }
    public int CoinADTimes { get; set; }
    public int VictoryADTimes { get; set; }

    //FreeSpinWheel
    public DateTime NextRefreshSpinTime { get; set; }
    public int FreeSpinCount { get; set; }

    public int ADSpinCount { get; set; }
    //featureShare
    public bool ShareFinished { get; set; }

	//appstorereview
	public bool GotComment { get; set; }

    //for one yuan full fuel
    public DateTime NextOneYuanFullFuelRefreshTime { get; set; }
}
