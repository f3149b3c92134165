/*
 * Flat save form of the player's progress. Scalar values and the sign-in, share, ad and spin
 * fields are kept as they are, while vehicles, characters, freak items, episodes and gift packs
 * are reduced to their Serializable records; Stats and Reclaims are held as the live types.
 */
using System;
using System.Collections.Generic;
using FreakData;

public class SerializablePlayerData
{
	public int Level;
    public int Experience;

    public int Credits;
    public int PremiumCredits;

    public int Fuel;
    public int MaxFuel;

    /// <summary>
    /// CheckpointProgression and EpisodeProgression have no counterpart in BaseData or
    /// PlayerProgression.
    /// </summary>
    public int CheckpointProgression;
    public int EpisodeProgression;

    public bool TutorialCompleted;
	public bool ShopTutorialComplete;
	public bool CharacterTutorialCompleted;
	public bool AchievementTutorialCompleted;

    public bool Paid;
    public bool UnlimitedFuel;

    public int LastActiveVehicle;
    public int LastActiveCharacter;

    public int CurrentActiveEpisode;
    public int CurrentActiveCheckpoint;

    public DateTime LastRefuel;

    public Stats Stats;

    public List<Reclaim> Reclaims;
    /// <summary>
    /// Each record in these lists carries its own Bought flag.
    /// </summary>
    public List<SerializableVehicle> BoughtVehicles;
    public List<SerializableCharater> BoughtCharacters;
    public List<SerializableFreakItem> BoughtFreakItems;
    public List<SerializableEpisode> Episodes;
    public List<SerializableGiftPack> GiftPacks;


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
    //FreeSpinWheel
    public DateTime NextRefreshSpinWheelTime { get; set; }
    public int FreeSpinCount { get; set; }
    public int ADSpinCount { get; set; }
    public int VictoryADTimes { get; set; }

    //featureShare
    public bool ShareFinished { get; set; }

	//appstorereview
	public bool GotComment { get; set; }

    //for one yuan full fuel
    public DateTime NextOneYuanFullFuelRefreshTime { get; set; }
}
