/*
 * Static store of the current player's progress: level, currencies, fuel, tutorial flags, owned
 * vehicles, characters, items, episodes, gift packs and the daily sign-in, share, ad and spin
 * counters. Being static, one copy is shared by all callers: the shop entries read their vehicle
 * or character by enum index, FreakShopItem reads ShopTutorialCompleted, and Shop deducts Credits
 * or PremiumCredits. Its members largely match BaseData and SerializablePlayerData.
 */
using System.Collections.Generic;
using System;
using FreakData;

public static class PlayerProgression
{
    public static bool Initialized { get; set; }
    public static int Level;
    public static int Experience;

    public static bool TutorialCompleted
    {
        get;
        set;
    }
    
    public static bool ShopTutorialCompleted
    {
        get;
        set;
    }
    
    public static bool CharacterTutorialCompleted
    {
        get;
        set;
    }
    
    public static bool AchievementTutorialCompleted
    {
        get;
        set;
    }

    public static bool UnlimitedFuel { get; set; }
    public static bool Paid { get; set; }
    public static Stats Stats { get; set; }

    /// <summary>
    /// Every list, GiftPacks and Stats start null; this class assigns nothing, so they must be
    /// filled before use.
    /// </summary>
    public static List<Reclaim> Reclaims { get; set; }
    public static List<FreakData.Episode> Episodes { get; set; }
    /// <summary>
    /// Indexed by casting an Enums.Vehicle, so the order must follow that enum; Characters works
    /// the same with Enums.Character.
    /// </summary>
    public static List<Vehicle> Vehicles { get; set; }
    public static List<Character> Characters { get; set; }
    public static List<CharacterUpgrade> CharacterUpgrades { get; set; }
    public static List<FreakItem> FreakItems { get; set; }

    public static int LastActiveVehicle { get; set; }
    public static int LastActiveCharacter { get; set; }
    public static int LastActiveEpisode { get; set; }
    public static int LastActiveCheckpoint { get; set; }
    public static int CurrentActiveEpisode { get; set; }
    public static int CurrentActiveCheckpoint { get; set; }
    /// <summary>
    /// Shop.CanAfford compares against these two balances and Shop.PurchaseItem subtracts from
    /// them.
    /// </summary>
    public static int Credits { get; set; }
    public static int PremiumCredits { get; set; }
    public static int Fuel { get; set; }
    public static int MaxFuel { get; set; }
    public static DateTime LastRefuel { get; set; }

    public static int AmountOfPurchasedCurrency { get; set; }

	public static Dictionary<int, GiftPack> GiftPacks { get; set; }
      

    /* 签到、分享数据 */
    public static int CurrentSigninDay { get; set; }
    public static int TotalSigninDay { get; set; }
    public static DateTime NextSignRefreshTime { get; set; }

    public static DateTime NextShareRewardRefreshTime { get; set; }

	public static DateTime NextInGameShareRewardRefreshTime { get; set; }

    public static DateTime AdTimesRefreshTime { get; set; }
    public static int FuelADTimes { get; set; }
    public static int GemADTimes { get; set; }
    public static int CoinADTimes { get; set; }
    public static int VictoryADTimes { get; set; }

    //FreeSpinWheel
    public static DateTime NextRefreshSpinWheelTime { get; set; }
    public static int FreeSpinCount { get; set; }

    public static int ADSpinCount { get; set; }
    //featureShare
    public static bool ShareFinished { get; set; }

	//appstorereview
	public static bool GotComment { get; set; }

    //for one yuan full fuel
    public static DateTime NextOneYuanFullFuelRefreshTime { get; set; }

    //for Rate Me on appstore/google play
    public static bool NotRated { get; set; }
}
