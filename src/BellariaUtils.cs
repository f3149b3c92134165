/*
 * Moves player progress between a JSON save file under Application.persistentDataPath and the
 * static PlayerProgression state, using FullSerializer. On load, InitGame checks a PlayerPrefs
 * format marker, reads a SerializablePlayerData, overlays it onto a fresh BaseData catalogue in
 * MergeLoadData and copies the result into PlayerProgression with SetData. On save,
 * CreatePlayerData copies PlayerProgression into the static newPlayerData, MergeSaveData packs
 * episodes, bought items and gift packs into lists, and TrySaveFile writes newPlayerData, so a
 * snapshot must be built before each write. The rest covers ghost-car files, catalogue factories,
 * time-based fuel refill, currency setters that refresh whichever UI manager exists, PlayerPrefs
 * options and formatting helpers.
 */
using UnityEngine;
using System.IO;
using FullSerializer;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

/// <summary>
/// Every member is static, so callers use the class name and never need an instance.
/// </summary>
public class BellariaUtils : ScriptableObject {



    /// <summary>
    /// Shared by LoadPlayerData and LoadGhostCar; TrySaveFile and SaveGhostCar each create their
    /// own serializer instead.
    /// </summary>
    static readonly fsSerializer serializer = new fsSerializer();

    /// <summary>
    /// Result of the last LoadPlayerData call in InitGame or InitTest; null when no file exists,
    /// parsing failed, or loading was skipped.
    /// </summary>
    static SerializablePlayerData currentPlayerData;
    /// <summary>
    /// Snapshot filled by CreatePlayerData and read by TrySaveFile, so a write without a prior
    /// CreatePlayerData sends null or an older snapshot.
    /// </summary>
    static SerializablePlayerData newPlayerData;
    static BaseData newGameData;

    /// <summary>
    /// Keeps the last ghost returned by LoadGhostCar.
    /// </summary>
    static GhostCarData ghostCarData;
    /// <summary>
    /// Starts true; InitGame clears it when the PlayerPrefs marker differs, and as a static it
    /// stays false for the rest of the process.
    /// </summary>
    static bool tryLoading = true;
    static bool encrypt = true;
    static bool decrypt = false;

    /// <summary>
    /// Startup path: format check, load, merge onto defaults, copy into PlayerProgression, then set
    /// Initialized so that later SavePlayerData calls write the real save file instead of the test
    /// file.
    /// </summary>
    public static void InitGame() {
        // When the marker is missing or differs from "1.0", the save file is ignored for this run
        // and the marker is written, so the next launch loads normally.
        if (PlayerPrefs.GetString("SERIALIZATION") != "1.0") {
            tryLoading = false;
            Debug.Log("Tryloading = false");
            PlayerPrefs.SetString("SERIALIZATION", "1.0");
        }
        if (tryLoading) {
            currentPlayerData = LoadPlayerData();
        }
        // Null covers a missing file, a failed parse and skipped loading; in each case the player
        // starts from a default BaseData.
        if (currentPlayerData != null) {
            BaseData mergedData = MergeLoadData(currentPlayerData);
            SetData(mergedData);
        } else {
            Debug.Log("currentPlayerData = null");
            BaseData loadData = new BaseData();
            SetData(loadData);
        }
        // Set only after SetData so that no save taken before the state is filled can overwrite
        // the main save file.
        PlayerProgression.Initialized = true;

        // Stored ahead of GameInfo.Init in this order.
        GameInfo.AndroidFamily = ParseAndroidVersion();
        GameInfo.Init();
    }

    /// <summary>
    /// Same load-and-merge path as InitGame, but with no format check, no Initialized flag and no
    /// GameInfo setup, so a SavePlayerData call afterwards still goes to the test file.
    /// </summary>
    public static void InitTest() {
        currentPlayerData = LoadPlayerData();
        if (currentPlayerData != null) {
            BaseData mergedData = MergeLoadData(currentPlayerData);
            SetData(mergedData);
        } else {
            BaseData loadData = new BaseData();
            SetData(loadData);
        }

    }

    /// <summary>
    /// Copies every BaseData value onto PlayerProgression, including the collection members
    /// Episodes, Vehicles, Characters, FreakItems, Stats, Reclaims and GiftPacks.
    /// </summary>
    static void SetData(BaseData gameData) {
        // Set BASE data
        PlayerProgression.Episodes = gameData.Episodes;
        PlayerProgression.Vehicles = gameData.Vehicles;
        PlayerProgression.Characters = gameData.Characters;
        PlayerProgression.FreakItems = gameData.FreakItems;
        PlayerProgression.Credits = gameData.Credits;
        PlayerProgression.PremiumCredits = gameData.PremiumCredits;
        PlayerProgression.UnlimitedFuel = gameData.UnlimitedFuel;
        PlayerProgression.Level = gameData.Level;
        PlayerProgression.Paid = gameData.Paid;
        PlayerProgression.Experience = gameData.Experience;
		PlayerProgression.Reclaims = gameData.Reclaims;
        PlayerProgression.Fuel = gameData.Fuel;
        PlayerProgression.Stats = gameData.Stats;
        PlayerProgression.MaxFuel = gameData.MaxFuel;
        PlayerProgression.LastRefuel = gameData.LastRefuel;
        PlayerProgression.TutorialCompleted = gameData.TutorialCompleted;
        PlayerProgression.LastActiveVehicle = gameData.LastActiveVehicle;
        PlayerProgression.LastActiveCharacter = gameData.LastActiveCharacter;
        PlayerProgression.CurrentActiveEpisode = gameData.CurrentActiveEpisode;
        PlayerProgression.CurrentActiveCheckpoint = gameData.CurrentActiveCheckpoint;

        PlayerProgression.CurrentSigninDay = gameData.CurrentSigninDay;
        PlayerProgression.TotalSigninDay = gameData.TotalSigninDay;
        PlayerProgression.NextSignRefreshTime = gameData.NextSignRefreshTime;
        PlayerProgression.NextShareRewardRefreshTime = gameData.NextShareRewardRefreshTime;
        PlayerProgression.NextInGameShareRewardRefreshTime = gameData.NextInGameShareRewardRefreshTime;
        PlayerProgression.ShopTutorialCompleted = gameData.ShopTutorialCompleted;
        PlayerProgression.CharacterTutorialCompleted = gameData.CharacterTutorialCompleted;
        PlayerProgression.AchievementTutorialCompleted = gameData.AchievementTutorialCompleted;

        PlayerProgression.AdTimesRefreshTime = gameData.AdTimesRefreshTime;
        PlayerProgression.FuelADTimes = gameData.FuelADTimes;
        PlayerProgression.GemADTimes = gameData.GemADTimes;
        PlayerProgression.CoinADTimes = gameData.CoinADTimes;
        PlayerProgression.VictoryADTimes = gameData.VictoryADTimes;

        // The BaseData member is named NextRefreshSpinTime while the PlayerProgression and save
        // members are named NextRefreshSpinWheelTime; all three refer to the same value.
        PlayerProgression.NextRefreshSpinWheelTime = gameData.NextRefreshSpinTime;
        PlayerProgression.FreeSpinCount = gameData.FreeSpinCount;
        PlayerProgression.ADSpinCount = gameData.ADSpinCount;
        PlayerProgression.ShareFinished = gameData.ShareFinished;
        PlayerProgression.GotComment = gameData.GotComment;
        // New data
        PlayerProgression.NextOneYuanFullFuelRefreshTime = gameData.NextOneYuanFullFuelRefreshTime;
        PlayerProgression.GiftPacks = gameData.GiftPacks;

        int vehicleIndex = PlayerProgression.LastActiveVehicle;
        if (vehicleIndex < 0) vehicleIndex = 0;else if (vehicleIndex >= PlayerProgression.Vehicles.Count) vehicleIndex = PlayerProgression.Vehicles.Count - 1;

        vehicleIndex = PlayerProgression.LastActiveCharacter;
        if (vehicleIndex < 0) vehicleIndex = 0;else if (vehicleIndex >= PlayerProgression.Characters.Count) vehicleIndex = PlayerProgression.Characters.Count - 1;
    }

    /// <summary>
    /// Before InitGame has run, this writes to /playertestdata.dat and leaves /playerdata.dat
    /// untouched.
    /// </summary>
    public static void SavePlayerData() {

        if (PlayerProgression.Initialized) {
            CreatePlayerData();
            TrySaveFile();
        } else {
            Debug.Log("PlayerProgression not initialized! creating fakedata...");
            SavePlayerTestData();
        }

    }

    /// <summary>
    /// Builds a new snapshot from PlayerProgression: scalar values first, then testMode picks the
    /// list step, where false fills lists through MergeSaveData and true calls MergeTestData, which
    /// adds none.
    /// </summary>
    static void CreatePlayerData(bool testMode = false) {
        newPlayerData = new SerializablePlayerData();
        newPlayerData.Level = PlayerProgression.Level;
        newPlayerData.Experience = PlayerProgression.Experience;
        newPlayerData.UnlimitedFuel = PlayerProgression.UnlimitedFuel;
        newPlayerData.Fuel = PlayerProgression.Fuel;
        newPlayerData.Credits = PlayerProgression.Credits;
        newPlayerData.Paid = PlayerProgression.Paid;
        newPlayerData.PremiumCredits = PlayerProgression.PremiumCredits;
        newPlayerData.MaxFuel = PlayerProgression.MaxFuel;
        newPlayerData.LastRefuel = PlayerProgression.LastRefuel;
        newPlayerData.TutorialCompleted = PlayerProgression.TutorialCompleted;
        // The save member is spelled ShopTutorialComplete; MergeLoadData reads it back under that
        // same spelling.
        newPlayerData.ShopTutorialComplete = PlayerProgression.ShopTutorialCompleted;
        newPlayerData.CharacterTutorialCompleted = PlayerProgression.CharacterTutorialCompleted;
        newPlayerData.AchievementTutorialCompleted = PlayerProgression.AchievementTutorialCompleted;
        newPlayerData.LastActiveVehicle = PlayerProgression.LastActiveVehicle;
        newPlayerData.LastActiveCharacter = PlayerProgression.LastActiveCharacter;
        newPlayerData.CurrentActiveEpisode = PlayerProgression.CurrentActiveEpisode;
        newPlayerData.CurrentActiveCheckpoint = PlayerProgression.CurrentActiveCheckpoint;
        newPlayerData.Stats = PlayerProgression.Stats;
		newPlayerData.Reclaims = PlayerProgression.Reclaims;

        newPlayerData.CurrentSigninDay = PlayerProgression.CurrentSigninDay;
        newPlayerData.TotalSigninDay = PlayerProgression.TotalSigninDay;
        newPlayerData.NextSignRefreshTime = PlayerProgression.NextSignRefreshTime;
        newPlayerData.NextShareRewardRefreshTime = PlayerProgression.NextShareRewardRefreshTime;
        newPlayerData.NextInGameShareRewardRefreshTime = PlayerProgression.NextInGameShareRewardRefreshTime;

        newPlayerData.AdTimesRefreshTime = PlayerProgression.AdTimesRefreshTime;
        newPlayerData.FuelADTimes = PlayerProgression.FuelADTimes;
        newPlayerData.GemADTimes = PlayerProgression.GemADTimes;
        newPlayerData.CoinADTimes = PlayerProgression.CoinADTimes;
        newPlayerData.VictoryADTimes = PlayerProgression.VictoryADTimes;

        newPlayerData.NextRefreshSpinWheelTime = PlayerProgression.NextRefreshSpinWheelTime;
        newPlayerData.FreeSpinCount = PlayerProgression.FreeSpinCount;
        newPlayerData.ADSpinCount = PlayerProgression.ADSpinCount;
        newPlayerData.ShareFinished = PlayerProgression.ShareFinished;
        newPlayerData.GotComment = PlayerProgression.GotComment;
        newPlayerData.NextOneYuanFullFuelRefreshTime = PlayerProgression.NextOneYuanFullFuelRefreshTime;
        if (testMode == false) MergeSaveData(newPlayerData);
        else MergeTestData(newPlayerData);
    }

    /// <summary>
    /// Serializes newPlayerData to compressed JSON and replaces the whole file; path is appended
    /// directly to persistentDataPath, so it must begin with a slash.
    /// </summary>
    static void TrySaveFile(string path = "/playerdata.dat") {
        try {
            Debug.Log("Trying to serialize file...");
            fsData data;
            fsSerializer serializer = new fsSerializer();
            // AssertSuccess throws on a failed serialization, so control reaches the catch before
            // any file is touched.
            serializer.TrySerialize(newPlayerData.GetType(), newPlayerData, out data).AssertSuccess();
            string json = fsJsonPrinter.CompressedJson(data);
            Debug.Log("Success! Saving it to hard disk...");
            File.WriteAllText(Application.persistentDataPath + path, json);
        } catch (Exception ex) {
            Debug.Log("Something went wrong while serializing/saving data: " + ex.Message);
        }
    }

    /// <summary>
    /// Builds the snapshot through the same CreatePlayerData(false) path as a normal save, then
    /// writes it to the test file name.
    /// </summary>
    static void SavePlayerTestData() {
        CreatePlayerData(false);

        TrySaveFile("/playertestdata.dat");
    }

    /// <summary>
    /// Returns null when the file is missing, reading or parsing throws, AssertSuccess reports a
    /// failed deserialization, or the result is not a SerializablePlayerData; errors are logged,
    /// never thrown.
    /// </summary>
    public static SerializablePlayerData LoadPlayerData(string path = "/playerdata.dat") {
        SerializablePlayerData loadedData = null;
        Debug.Log("Checking datafile...");
        if (File.Exists(Application.persistentDataPath + path)) {
            Debug.Log("Found the datafile, trying to deserialize data...");
            try {
                string json = File.ReadAllText(Application.persistentDataPath + path);
                fsData data = fsJsonParser.Parse(json);
                object deserialized = null;
                // AssertSuccess throws on failure, which lands in the catch below and leaves
                // loadedData null.
                serializer.TryDeserialize(data, typeof(SerializablePlayerData), ref deserialized).AssertSuccess();
                if (deserialized != null) {
                    Debug.Log("Succesfully parsed datafile!");
                    loadedData = deserialized as SerializablePlayerData;
                }
            } catch (Exception ex) {
                Debug.Log("Error encountered while deserializing data: " + ex.Message);
            }
        } else {
            Debug.Log("Datafile not found!");
            loadedData = null;
        }
        return loadedData;
    }


    /// <summary>
    /// Starts from a default BaseData catalogue and overlays the saved values, so anything absent
    /// from the save keeps its default; episodes and checkpoints are matched by position, vehicles,
    /// characters and items by ID.
    /// </summary>
    public static BaseData MergeLoadData(SerializablePlayerData playerData) {
        BaseData newData = new BaseData();
        newData.Level = playerData.Level;
        newData.Experience = playerData.Experience;
        newData.UnlimitedFuel = playerData.UnlimitedFuel;
        newData.Paid = playerData.Paid;
        newData.Fuel = playerData.Fuel;
        newData.MaxFuel = playerData.MaxFuel;
        newData.LastRefuel = playerData.LastRefuel;
        newData.TutorialCompleted = playerData.TutorialCompleted;
        newData.ShopTutorialCompleted = playerData.ShopTutorialComplete;
        newData.CharacterTutorialCompleted = playerData.CharacterTutorialCompleted;
        newData.AchievementTutorialCompleted = playerData.AchievementTutorialCompleted;
        newData.LastActiveVehicle = playerData.LastActiveVehicle;
        newData.LastActiveCharacter = playerData.LastActiveCharacter;
        newData.CurrentActiveEpisode = playerData.CurrentActiveEpisode;
        newData.CurrentActiveCheckpoint = playerData.CurrentActiveCheckpoint;
        newData.Credits = playerData.Credits;
        newData.PremiumCredits = playerData.PremiumCredits;
		newData.Reclaims = playerData.Reclaims;
        newData.Stats = playerData.Stats;

        newData.CurrentSigninDay = playerData.CurrentSigninDay;
        newData.TotalSigninDay = playerData.TotalSigninDay;
        newData.NextSignRefreshTime = playerData.NextSignRefreshTime;
        newData.NextShareRewardRefreshTime = playerData.NextShareRewardRefreshTime;
        newData.NextInGameShareRewardRefreshTime = playerData.NextInGameShareRewardRefreshTime;

        newData.AdTimesRefreshTime = playerData.AdTimesRefreshTime;
        newData.FuelADTimes = playerData.FuelADTimes;
        newData.GemADTimes = playerData.GemADTimes;
        newData.CoinADTimes = playerData.CoinADTimes;
        newData.VictoryADTimes = playerData.VictoryADTimes;

        newData.NextRefreshSpinTime = playerData.NextRefreshSpinWheelTime;
        newData.FreeSpinCount = playerData.FreeSpinCount;
        newData.ADSpinCount = playerData.ADSpinCount;
        newData.ShareFinished = playerData.ShareFinished;
        newData.GotComment = playerData.GotComment;
        newData.NextOneYuanFullFuelRefreshTime = playerData.NextOneYuanFullFuelRefreshTime;
        int checkpointId = 0;
        int episodeId = 0;
        // The saved episode ID and checkpoint Index are not read: the nth saved episode and its
        // mth saved checkpoint are written to the nth catalogue episode and its mth checkpoint.
        foreach (SerializableEpisode epData in playerData.Episodes) {
            foreach (SerializableCheckpoint cpData in epData.Checkpoints) {
                newData.Episodes[episodeId].Checkpoints[checkpointId].BestTime = cpData.BestTime;
                // Objectives
                if ((cpData.ObjectivesCompleted & 1) == 1) newData.Episodes[episodeId].Checkpoints[checkpointId].Objectives[0].Done = true;
                if ((cpData.ObjectivesCompleted & 2) == 2) newData.Episodes[episodeId].Checkpoints[checkpointId].Objectives[1].Done = true;
                if ((cpData.ObjectivesCompleted & 4) == 4) newData.Episodes[episodeId].Checkpoints[checkpointId].Objectives[2].Done = true;

                newData.Episodes[episodeId].Checkpoints[checkpointId].Unlocked = cpData.Unlocked;
                checkpointId++;
            }
            // Every saved episode becomes available, because MergeSaveData writes only available
            // episodes.
            newData.Episodes[episodeId].Available = true;

            // BossBeaten is not stored; it is inferred from a later episode existing in the save.
            // With three saved episodes, episodes 0 and 1 get BossBeaten and episode 2 does not.
            if (episodeId > 0)
                newData.Episodes[episodeId - 1].BossBeaten = true;

            newData.Episodes[episodeId].EndlessScore = epData.EndlessScore;
            episodeId++;
            // Checkpoint positions restart for each episode.
            checkpointId = 0;
        }
        foreach (SerializableVehicle vehicle in playerData.BoughtVehicles) {
            // First throws InvalidOperationException when no catalogue vehicle has the saved ID,
            // and that exception leaves this method; the lookup runs before the tutorial check, so
            // even skipped entries need a match.
            FreakData.Vehicle updateVehicle = newData.Vehicles.First(x => x.GetID() == vehicle.ID);
            // special cond for shoptut
            if (newData.ShopTutorialCompleted == false && (int)vehicle.ID == 0) continue;
            
            if (updateVehicle != null) {
                updateVehicle.Bought = vehicle.Bought;
                updateVehicle.TopSpeedUpgrades = vehicle.TopSpeedUpgrades;
                updateVehicle.SpinUpgrades = vehicle.SpinUpgrades;
                updateVehicle.TireUpgrades = vehicle.TireUpgrades;
                updateVehicle.SuspensionUpgrades = vehicle.SuspensionUpgrades;
            }
        }

        foreach (SerializableCharater character in playerData.BoughtCharacters) {
            // As with vehicles, First throws when the saved character ID has no catalogue match.
            FreakData.Character updateCharacter = newData.Characters.First(x => x.ID == character.ID);
            // special cond for charutorial
            if (newData.CharacterTutorialCompleted == false && (int)character.ID == 0) continue;
            if (updateCharacter != null) {
                // Bought state is applied through SetBought rather than by assigning a member.
                updateCharacter.SetBought(character.Bought);
                updateCharacter.CurrentLevel = character.CurrentLevel;
                updateCharacter.CurrentExp = character.CurrentExp;
            }
        }

        foreach (SerializableFreakItem freakItem in playerData.BoughtFreakItems) {
            // While the shop tutorial is unfinished, only the Boost entry is restored; this filter
            // runs before the lookup, unlike the vehicle and character loops.
            if (newData.ShopTutorialCompleted == false && freakItem.ID != Enums.FreakItem.Boost) continue;
            FreakData.FreakItem updateItem = newData.FreakItems.First(x => x.ID == freakItem.ID);
            if (updateItem != null) {
                updateItem.Bought = freakItem.Bought;
                updateItem.Count = freakItem.Count;
                updateItem.Enabled = freakItem.Enabled;
            }
        }
        // Catalogue gift packs are discarded and the collection is rebuilt only from the save,
        // keyed by each pack's saved id.
        newData.GiftPacks.Clear();
        foreach(SerializableGiftPack gp in playerData.GiftPacks) {
            // The cycle is stored as an int and cast back to GiftPack.cycleType here;
            // MergeSaveData performs the opposite cast.
            GiftPack giftPackData = new GiftPack(gp.id, gp.startTime, gp.endTime, (GiftPack.cycleType)gp.cycle, gp.cycleStartTime, gp.cycleEndTime, gp.maxReclaim, gp.reclaimed);
            newData.GiftPacks.Add(gp.id, giftPackData);
        }
        
        return newData;
    }

    /// <summary>
    /// Replaces all five list members of the snapshot with fresh lists built from
    /// PlayerProgression; isWriteSafe is returned unchanged as true.
    /// </summary>
    static bool MergeSaveData(SerializablePlayerData newData) {
        bool isWriteSafe = true;
        // save episodes data
        newData.Episodes = new List<SerializableEpisode>();
        newData.BoughtVehicles = new List<SerializableVehicle>();
        newData.BoughtCharacters = new List<SerializableCharater>();
        newData.BoughtFreakItems = new List<SerializableFreakItem>();
        newData.GiftPacks = new List<SerializableGiftPack>();
        foreach (FreakData.Episode episode in PlayerProgression.Episodes) {
            // Only available episodes are written, in list order, which is the order MergeLoadData
            // uses to place them back by position.
            if (episode.Available) {
                SerializableEpisode data = new SerializableEpisode();
                data.ID = episode.Code;
                data.Checkpoints = new List<SerializableCheckpoint>();
                int cpCounter = 0;
                foreach (CheckpointData checkpoint in episode.Checkpoints) {
                    // Only unlocked checkpoints are written; Index counts the checkpoints written
                    // so far, not the position in the catalogue.
                    if (checkpoint.Unlocked) {
                        SerializableCheckpoint cpData = new SerializableCheckpoint();
                        cpData.Index = cpCounter;

                        cpData.BestTime = checkpoint.BestTime;
                        // Objective weights double as 1, 2, 4, and so on: objectives done as
                        // [true, false, true] give 1 + 4 = 5. A fourth objective would add 8, a
                        // bit that MergeLoadData does not read.
                        int objectiveCounter = 1;
                        foreach (Objective objective in checkpoint.Objectives) {
                            if (objective.Done) {
                                cpData.ObjectivesCompleted += objectiveCounter;
                            }
                            objectiveCounter *= 2;
                        }
                        cpData.Unlocked = checkpoint.Unlocked;
                        data.Checkpoints.Add(cpData);
                        cpCounter++;
                    }
                }
                data.EndlessScore = episode.EndlessScore;
                newData.Episodes.Add(data);
                
            }
        }
        foreach (FreakData.Vehicle vehicle in PlayerProgression.Vehicles) {
            // Only bought vehicles are written, each with Bought set to true; unbought vehicles
            // keep catalogue defaults on load.
            if (vehicle.Bought) {
                SerializableVehicle vehicleData = new SerializableVehicle();
                vehicleData.ID = vehicle.GetID();
                vehicleData.Bought = true;
                vehicleData.TopSpeedUpgrades = vehicle.TopSpeedUpgrades;
                vehicleData.SpinUpgrades = vehicle.SpinUpgrades;
                vehicleData.SuspensionUpgrades = vehicle.SuspensionUpgrades;
                vehicleData.TireUpgrades = vehicle.TireUpgrades;
                newData.BoughtVehicles.Add(vehicleData);
            }
        }

        foreach (FreakData.Character character in PlayerProgression.Characters) {
            // Only bought characters are written; the rest keep catalogue defaults on load.
            if (character.Bought) {
                SerializableCharater characterData = new SerializableCharater();
                characterData.ID = character.ID;
                characterData.Bought = true;
                characterData.CurrentLevel = character.CurrentLevel;
                characterData.CurrentExp = character.CurrentExp;
                newData.BoughtCharacters.Add(characterData);
            }
        }

        foreach (FreakData.FreakItem freakItem in PlayerProgression.FreakItems) {
            // save bought items and enabled boost
            if (freakItem.Bought || freakItem.Enabled) {
                SerializableFreakItem item = new SerializableFreakItem();
                item.ID = freakItem.ID;
                item.Bought = freakItem.Bought;
                item.Enabled = freakItem.Enabled;
                item.Count = freakItem.Count;
                newData.BoughtFreakItems.Add(item);
            }
        }
        // Every gift pack is written, using its dictionary key as the id that MergeLoadData keys
        // on again.
        foreach (KeyValuePair<int, GiftPack> gp in PlayerProgression.GiftPacks) {
            GiftPack gpd = gp.Value;
            newData.GiftPacks.Add(new SerializableGiftPack {
                id = gp.Key,
                maxReclaim = gpd.maxReclaim,
                reclaimed = gpd.reclaimed,
                startTime = gpd.startTime,
                endTime = gpd.endTime,
                cycle = (int)gpd.cycle,
                cycleStartTime = gpd.cycleStartTime,
                cycleEndTime = gpd.cycleEndTime
            });
        }

        return isWriteSafe;
    }

    /// <summary>
    /// Empty, so a test-mode snapshot carries only the scalar values copied in CreatePlayerData.
    /// </summary>
    static void MergeTestData(SerializablePlayerData newData) { }

    /// <summary>
    /// Creates the directory persistentDataPath + Constants.GHOST_CAR_PATH, then writes to
    /// GetGhostCarPath; nothing is caught, so serialization or IO failures reach the caller.
    /// </summary>
    public static void SaveGhostCar(GhostCarData ghostCar, int episode, int checkpoint) {
        fsData data;
        new fsSerializer().TrySerialize(ghostCar.GetType(), ghostCar, out data).AssertSuccess();
        Directory.CreateDirectory(Application.persistentDataPath + Constants.GHOST_CAR_PATH);
        File.WriteAllText(GetGhostCarPath(episode, checkpoint), fsJsonPrinter.CompressedJson(data));
    }

    /// <summary>
    /// Returns null only when the file is missing; parse or deserialize failures throw to the
    /// caller. The result is also kept in ghostCarData.
    /// </summary>
    public static GhostCarData LoadGhostCar(int episode, int checkpoint) {
        string path = GetGhostCarPath(episode, checkpoint);
        if (!File.Exists(path)) return null;
        object deserialized = null;
        serializer.TryDeserialize(fsJsonParser.Parse(File.ReadAllText(path)), typeof(GhostCarData), ref deserialized).AssertSuccess();
        ghostCarData = deserialized as GhostCarData;
        return ghostCarData;
    }

    /// <summary>
    /// For example, episode 2 and checkpoint 5 give persistentDataPath + "/GhostCars/2_5.dat".
    /// </summary>
    public static string GetGhostCarPath(int episode, int checkpoint) {
        // Save path (must create a folder under project)
        return Application.persistentDataPath + "/GhostCars/" + episode + "_" + checkpoint + ".dat";
    }

    /// <summary>
    /// Indices 1 to 9 each add one car, while index 0 and any index above 9 add nothing. With
    /// VEHICLE_MAX_COUNT of 10 the list holds 9 cars, and the car for index i sits at list position
    /// i - 1.
    /// </summary>
    public static List<FreakData.Vehicle> CreateBaseVehicles() {
        List<FreakData.Vehicle> vehicles = new List<FreakData.Vehicle>();
        for (int i = 0; i < Constants.VEHICLE_MAX_COUNT; i++) {
            switch (i) {
                case 1:
                vehicles.Add(new FreakData.HillbillyCar());
                break;
                case 2:
                vehicles.Add(new FreakData.GhettoCar());
                break;
                case 3:
                vehicles.Add(new FreakData.ScifiCar());
                break;
                case 4:
                vehicles.Add(new FreakData.TankCar());
                break;
                case 5:
                vehicles.Add(new FreakData.EscobarCar());
                break;
            case 6:
                vehicles.Add(new FreakData.BatManCar());
                break;
            case 7:
                vehicles.Add(new FreakData.PandaCar());
                break;
            case 8:
                vehicles.Add(new FreakData.F1());
                break;
            case 9:
                vehicles.Add(new FreakData.DiggerCar());
                break;
            }
        }

        return vehicles;
    }

    /// <summary>
    /// Fixed order of three characters; MergeLoadData finds them by ID, not by position.
    /// </summary>
    public static List<FreakData.Character> CreateBaseCharacters() {
        return new List<FreakData.Character>()
        {
            new FreakData.Dude(),
            new FreakData.Dude2(),
            new FreakData.Dude3()
        };
    }

    /// <summary>
    /// Indices 0 to 5 map to episodes in a fixed order, and the Prologue is never added here. The
    /// order matters because MergeLoadData restores saved episodes by position; with
    /// EPISODE_MAX_COUNT of 4 the list ends at Communism.
    /// </summary>
    public static List<FreakData.Episode> CreateBaseEpisodes() {

        List<FreakData.Episode> episodes = new List<FreakData.Episode>();

        for (int i = 0; i < Constants.EPISODE_MAX_COUNT; i++) {
            switch (i) {
                case 0:
                    episodes.Add(new FreakData.Hillbilly());
                    break;
                case 1:
                    episodes.Add(new FreakData.Ghetto());
                    break;
                case 2:
                    episodes.Add(new FreakData.Scifi());
                    break;
                case 3:
                    episodes.Add(new FreakData.Communism());
                    break;
                case 4:
                    episodes.Add(new FreakData.Escobar());
                    break;
                case 5:
                    episodes.Add(new FreakData.NorvaVel());
                    break;
            }
        }
        return episodes;
    }

    /// <summary>
    /// Each checkpoint is initialised with its own index from 0 to maxCount - 1 and the episode
    /// code; a maxCount of zero or less gives an empty list.
    /// </summary>
    public static List<CheckpointData> CreateBaseCheckpoints(Enums.Episode episodeCode, int maxCount) {
        List<CheckpointData> checkpoints = new List<CheckpointData>();
        for (int i = 0; i < maxCount; i++) {
            CheckpointData newCheckpoint = new CheckpointData();
            newCheckpoint.Init(i, episodeCode);
            checkpoints.Add(newCheckpoint);
        }
        return checkpoints;
    }

    /// <summary>
    /// Six items in a fixed order; GetFreakItem finds them by type and MergeLoadData finds them by
    /// ID.
    /// </summary>
    public static List<FreakData.FreakItem> CreateFreakItems() {
        return new List<FreakData.FreakItem>()
            {
                new FreakData.Boost(),
                new FreakData.Helmet(),
                new FreakData.Magnet(),
                new FreakData.Spring(),
                new FreakData.Ballon(),
                new FreakData.ExtraTime()
            };
    }

    /// <summary>
    /// Changes live state only: episodes become available, checkpoints unlocked and objectives
    /// done, while BossBeaten is left as it is. Nothing reaches disk until SavePlayerData runs.
    /// </summary>
    public static void UnlockLevels() {
        foreach (FreakData.Episode episode in PlayerProgression.Episodes) {
            episode.Available = true;
            foreach (CheckpointData checkpoint in episode.Checkpoints) {
                checkpoint.Unlocked = true;
                foreach (Objective objective in checkpoint.Objectives) {
                    objective.Done = true;
                }
            }
        }
    }

    /// <summary>
    /// Stored as a string: a missing key reads as false, and any stored value other than "FALSE"
    /// reads as true.
    /// </summary>
    public static bool IsPrologueShown {
        get {
            if (PlayerPrefs.GetString("PROLOGUE_SHOWN", "FALSE") == "FALSE")
                return false;
            else
                return true;
        }
        set {
            if (value == true)
                PlayerPrefs.SetString("PROLOGUE_SHOWN", "TRUE");
            else
                PlayerPrefs.SetString("PROLOGUE_SHOWN", "FALSE");
        }
    }

    /// <summary>
    /// A negative value subtracts; there is no bounds check before the total is passed to
    /// SetPremiumCredits.
    /// </summary>
    public static void AddPremiumCredits(int value) {
        int newValue = PlayerProgression.PremiumCredits;
        newValue += value;
        SetPremiumCredits(newValue);
    }

    public static void SetPremiumCredits(int value) {
        PlayerProgression.PremiumCredits = value;
        // Refreshes the menu UI when it exists, otherwise the in-game UI; when neither exists only
        // the value changes.
        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.UpdateStats();
        } else if (UIManagerGame.instance != null) {
            UIManagerGame.instance.UpdatePremiumCredits(value);
        }
    }

    public static void AddCredits(int value) {
        int newValue = PlayerProgression.Credits;
        newValue += value;
        SetCredits(newValue);
    }

    /// <summary>
    /// Unlike SetPremiumCredits, this refreshes only the menu UI.
    /// </summary>
    public static void SetCredits(int value) {
        PlayerProgression.Credits = value;
        if (UIManagerMenu.instance != null) UIManagerMenu.instance.UpdateStats();
    }

    /// <summary>
    /// Writes the raw string; GetSFXEnabled and GetMusicEnabled read their values back and treat
    /// only "TRUE" as on.
    /// </summary>
    public static void SetOption(string key, string value) {
        PlayerPrefs.SetString(key, value);
    }

    public static bool GetSFXEnabled() {
        bool state = false;
        // A missing key counts as enabled; any other stored text, such as "true" in lower case,
        // counts as disabled.
        string data = PlayerPrefs.GetString("SFX_ENABLED", "TRUE");
        if (data == "TRUE") {
            state = true;
        } else {
            state = false;
        }
        return state;
    }

    public static bool GetMusicEnabled() {
        bool state = false;
        // Same rule as GetSFXEnabled: missing means on, and only an exact "TRUE" keeps it on.
        string data = PlayerPrefs.GetString("MUSIC_ENABLED", "TRUE");
        if (data == "TRUE") {
            state = true;
        } else {
            state = false;
        }
        return state;
    }

    /// <summary>
    /// Parses the first run of digits: "Level12_3" gives 12. A string with no digits, or a run too
    /// long for an int, gives -1.
    /// </summary>
    public static int ParseNumber(string value) {
        int number = -1;
        string normalized = Regex.Match(value, @"\d+").Value;
        if (int.TryParse(normalized, out number))
        {
            return number;
        }
        return -1;
    }

    /// <summary>
    /// Returns this fixed culture name whatever the device language is.
    /// </summary>
    public static string GetLanguageString() {
        return "zh-CHS";
    }

    /// <summary>
    /// Converts seconds through TimeSpan. With 83.456, WatchClock gives "1:23.45" (hundredths from
    /// milliseconds / 10), Basic gives "1:23" and Casual gives "0:01:23". Minutes run only from 0
    /// to 59, so 3725 seconds in Basic gives "2:05" and drops the hour; any other format value
    /// returns an empty string.
    /// </summary>
    public static string GetClockFormat(float value, Enums.ClockFormat clockFormat = Enums.ClockFormat.Basic) {
        string format = string.Empty;
        TimeSpan t = TimeSpan.FromSeconds(value);
        if (clockFormat == Enums.ClockFormat.WatchClock) {
            format = string.Format("{0:D1}:{1:D2}.{2:D2}",
                                    t.Minutes,
                                    t.Seconds,
                                    t.Milliseconds / 10
                                );
        } else if (clockFormat == Enums.ClockFormat.Basic) {
            format = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
        } else if (clockFormat == Enums.ClockFormat.Casual) {
            format = string.Format("{0:D1}:{1:D2}:{2:D2}",
                                    t.Hours,
                                    t.Minutes,
                                    t.Seconds
                                );
        }


        return format;
    }

    /// <summary>
    /// When the tank is full, the refill clock starts now, because InitFuel counts refill intervals
    /// from LastRefuel. For example, with Fuel 5 of 5 and an amount of 1, LastRefuel becomes now,
    /// Fuel becomes 4, and InitFuel sets the full-tank time one interval ahead. The amount is not
    /// checked against the current fuel.
    /// </summary>
    public static void UseFuel(int amount) {
        if (PlayerProgression.Fuel == PlayerProgression.MaxFuel) PlayerProgression.LastRefuel = DateTime.Now;

        PlayerProgression.Fuel -= amount;

        InitFuel();
    }

    /// <summary>
    /// Catch-up refill: one unit is added for each whole FUEL_REFILL_TIME that has passed since
    /// LastRefuel, up to MaxFuel. LastRefuel advances by whole intervals only, so a partial
    /// interval carries over. Unlimited fuel, or a tank already full, skips everything.
    /// </summary>
    public static void InitFuel(bool updateNotifications = true) {
        if (PlayerProgression.UnlimitedFuel == false) {
            DateTime tempTime = PlayerProgression.LastRefuel;
            if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
                // With an interval of 10, Fuel at 2 of 5 and LastRefuel 25 minutes ago, the loop
                // adds 2 units and moves LastRefuel to 5 minutes ago. The comparison is strict, so
                // exactly one interval elapsed adds nothing yet.
                while (tempTime.AddMinutes(Constants.FUEL_REFILL_TIME) < DateTime.Now && PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
                    PlayerProgression.Fuel++;
                    tempTime = tempTime.AddMinutes(Constants.FUEL_REFILL_TIME);
                }
                PlayerProgression.LastRefuel = tempTime;

                if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
                    int missingFuel = PlayerProgression.MaxFuel - PlayerProgression.Fuel;

                    // Continuing the example, 1 unit is missing, so the tank is full at LastRefuel
                    // + 10 minutes, which is 5 minutes from now.
                    GameInfo.TimeForFullTank = PlayerProgression.LastRefuel + TimeSpan.FromMinutes(missingFuel * Constants.FUEL_REFILL_TIME);

                    // Notification id 200 fires after the whole number of seconds left until the
                    // tank is full; passing updateNotifications as false still updates
                    // TimeForFullTank.
                    if (updateNotifications) LocalNotificationService.Instance.ScheculeLocalNotification(200, "大头赛车", Translatable.GetTranslation("Common.TankFullNotification", false), (int)GameInfo.TimeForFullTank.Subtract(System.DateTime.Now).TotalSeconds);
                }
            }
        }
    }

    /// <summary>
    /// Time left until the next unit, measured from LastRefuel; zero when the tank is full. It can
    /// be negative if InitFuel has not run since an interval elapsed.
    /// </summary>
    public static TimeSpan UpdateFuelTimer() {
        TimeSpan result = TimeSpan.Zero;

        if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
            result = PlayerProgression.LastRefuel.AddMinutes(Constants.FUEL_REFILL_TIME) - System.DateTime.Now;
        }

        return result;
    }

    /// <summary>
    /// Formats as current over maximum, for example "3/5".
    /// </summary>
    public static string GetFuelText() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(PlayerProgression.Fuel);
        builder.Append("/");
        builder.Append(PlayerProgression.MaxFuel);

        return builder.ToString();
    }

    public static string GetStarText(int currentStars, int requiredStars) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(currentStars);
        builder.Append("/");
        builder.Append(requiredStars);

        return builder.ToString();
    }
    /// <summary>
    /// Returns the first episode in list order whose boss is not beaten; Hillbilly when the list is
    /// empty or every boss is beaten.
    /// </summary>
    public static Enums.Episode GetCurrentEpisode(List<FreakData.Episode> episodes) {

        Enums.Episode currentEpisode = Enums.Episode.Hillbilly;
        foreach (FreakData.Episode episode in episodes) {
            if (episode.BossBeaten == false) {
                currentEpisode = episode.Code;
                break;
            }

        }
        return currentEpisode;
    }


    /// <summary>
    /// Builds six prices, each the previous one times the next multiplier, and reads multiplier[0]
    /// to multiplier[4], so fewer than five entries throws. A base of 100 with every multiplier 2
    /// gives 100, 200, 400, 800, 1600, 3200.
    /// </summary>
    public static float[] CreatePriceList(float basePrice, float[] multiplier) {
        List<float> priceList = new List<float>();
        priceList.Add(basePrice);
        priceList.Add(priceList[0] * multiplier[0]);
        priceList.Add(priceList[1] * multiplier[1]);
        priceList.Add(priceList[2] * multiplier[2]);
        priceList.Add(priceList[3] * multiplier[3]);
        priceList.Add(priceList[4] * multiplier[4]);
        return priceList.ToArray();
    }

    /// <summary>
    /// Only an OS string containing "Android OS 2." yields Two; anything else, including other
    /// systems, yields Four.
    /// </summary>
    public static Enums.AndroidFamily ParseAndroidVersion() {
        Enums.AndroidFamily family = Enums.AndroidFamily.Four;
        
        if (SystemInfo.operatingSystem.Contains("Android OS 2.")) {
            family = Enums.AndroidFamily.Two;
        } else if (SystemInfo.operatingSystem.Contains("Android OS 4.")) {
            family = Enums.AndroidFamily.Four;
        }
        return family;
    }

    /// <summary>
    /// The type parameter named FreakItem is matched by runtime type against
    /// PlayerProgression.FreakItems; First throws when no item of that type exists.
    /// </summary>
    public static FreakItem GetFreakItem<FreakItem>()
    {
        return PlayerProgression.FreakItems.OfType<FreakItem>().First();
    }

    /// <summary>
    /// Returns the Level of the first reclaim entry for the achievement, or 0 when there is none.
    /// </summary>
    public static int GetAchievementReclaims(Enums.Achievement achievement) {
        int level = 0;
        foreach (Reclaim log in PlayerProgression.Reclaims) {
            if (log.AchievementType == achievement) {
                level = log.Level;
                break;
            }
        }
        return level;
    }

    /// <summary>
    /// Tests only the viewport x and y for the inclusive range 0 to 1; depth is not checked, so the
    /// result ignores whether the point is in front of the camera.
    /// </summary>
    public static bool IsVisibleOnCamera(Camera camera, Vector3 position) {
        Vector3 screenPoint = camera.WorldToViewportPoint(position);
        if (screenPoint.x >= 0 && screenPoint.x <= 1  && screenPoint.y >= 0 && screenPoint.y <= 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Allows auto-rotation between the two landscape orientations only.
    /// </summary>
    public static void SetScreenSettings() {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    public static void SetFrameCap() {
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Each listed code maps to its car; any other value falls back to a HillbillyCar.
    /// </summary>
    public static FreakData.Vehicle CreateVehicle(Enums.Vehicle code) {
        switch (code) {
            case Enums.Vehicle.First:
                return new FreakData.HillbillyCar();
            case Enums.Vehicle.Second:
                return new FreakData.GhettoCar();
            case Enums.Vehicle.Third:
                return new FreakData.ScifiCar();
            case Enums.Vehicle.Fourth:
                return new FreakData.TankCar();
            case Enums.Vehicle.Fifth:
                return new FreakData.EscobarCar();
            case Enums.Vehicle.Sixth:
                return new FreakData.BatManCar();
            case Enums.Vehicle.Seventh:
                return new FreakData.PandaCar();
            case Enums.Vehicle.Eighth:
                return new FreakData.F1();
            case Enums.Vehicle.Ninth:
                return new FreakData.DiggerCar();
        }
        return new FreakData.HillbillyCar();
    }

    /// <summary>
    /// Unlike CreateBaseEpisodes, this can create the Prologue; an unmatched code falls back to
    /// Hillbilly.
    /// </summary>
    public static FreakData.Episode CreateEpisode(Enums.Episode code) {
        switch (code) {
            case Enums.Episode.Prologue:
                return new FreakData.Prologue();
            case Enums.Episode.Hillbilly:
                return new FreakData.Hillbilly();
            case Enums.Episode.Ghetto:
                return new FreakData.Ghetto();
            case Enums.Episode.Scifi:
                return new FreakData.Scifi();
            case Enums.Episode.Communism:
                return new FreakData.Communism();
            case Enums.Episode.Escobar:
                return new FreakData.Escobar();
            case Enums.Episode.NorvaVel:
                return new FreakData.NorvaVel();
        }
        return new FreakData.Hillbilly();
    }
}
