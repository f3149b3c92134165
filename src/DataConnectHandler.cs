/*
 * Builds JSON payloads from player progress and the current run, and submits them as text through
 * VkSDK.Instance.submit. Each payload carries an error_code value that names its shape: 1 full
 * snapshot, 2 sign-in, 3 run start, 4 run end, 5 premium spend, 6 credit spend. It also requests
 * in-app purchase settings and combined gift/notice settings from the SDK, coordinated through
 * mSdkIapSettingEnd and mSdkAllSettingEnd. A request clears its flag, a failed reply re-requests
 * while the flag is still false, and a ten-second coroutine sets the flag back to true so the
 * retries stop. Gift packs are merged into PlayerProgression.GiftPacks, and a notice is kept in
 * title and content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using PelvoNia.JSON;
using static Enums;

public class DataConnectHandler : MonoBehaviour
{
    /// <summary>
    /// Key written into every payload; its number tells the receiver which payload shape follows.
    /// </summary>
    private const string error_code = "error_code";
    private static DataConnectHandler _instance;
    /// <summary>
    /// 是否功能设置结束
    /// </summary>
    public bool mSdkIapSettingEnd = true;
    /// <summary>
    /// 是否全部设置结束（着用于广播信息）
    /// </summary>
    public bool mSdkAllSettingEnd = true;
    /// <summary>
    /// 对话框标题
    /// </summary>
    public string title = string.Empty;
    /// <summary>
    /// 对话框内容
    /// </summary>
    public string content = string.Empty;


    /// <summary>
    /// Lazily resolves the handler: if none is in the scene, one is added to the VkSDK object's
    /// GameObject, then it is looked up again and cached in _instance.
    /// </summary>
    public static DataConnectHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                if (FindObjectOfType<DataConnectHandler> () == null)
                {
                    VkSDK.Instance.gameObject.AddComponent<DataConnectHandler> ();
                }

                _instance = FindObjectOfType<DataConnectHandler> ();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Sends the full progress snapshot from createUserDataJson in one submit call.
    /// </summary>
    public void postData()
    {
        JSONObject obj = this.createUserDataJson();
        string data = obj.ToString();
        VkSDK.Instance.submit(data);
    }

    /// <summary>
    /// Maps a log code to its payload: 2 sign-in, 3 run start, 4 run end. Any other code keeps the
    /// new empty object, which is sent only if its text is non-empty.
    /// </summary>
    public void postCommonUserLog(int code)
    {
        JSONObject obj = new JSONObject();
        switch (code)
        {
            case 2:
                obj = this.createSignInJson();

                break;

            case 3:
                obj = this.createStartJson();
                break;

            case 4:
                obj = this.createEndJson();
                break;
        }

        var data = obj.ToString();
        if (!string.IsNullOrEmpty(data))
        {
            VkSDK.Instance.submit(data);
        }            
    }

	/// <summary>
	/// Only PremiumCredits (code 5) and Credits (code 6) produce a log; any other currency sends
	/// nothing.
	/// </summary>
	public void postPurchaseLog(CreditType currency, string type, int cost)
	{
        if (currency == CreditType.PremiumCredits) 
        {
            JSONObject obj = createUseGemJson(type, cost);
            var data = obj.ToString();
            VkSDK.Instance.submit(data);
        }
        else if(currency == CreditType.Credits)
        {
            JSONObject obj = createUseCreditJson(type, cost);
            var data = obj.ToString();           
            VkSDK.Instance.submit(data);
        }
	}

    /// <summary>
    /// The snapshot is the base balances plus nested sections; Events is always an empty array.
    /// </summary>
    private JSONObject createUserDataJson()
    {
        JSONObject obj = this.createBaseJson();
        obj.Add("Stats", this.createStatsJson());
        obj.Add("Character", this.characterBought());
        obj.Add("Characters", this.createCharactersJson());
        obj.Add("Vehicle", this.vehicleBought());
        obj.Add("Vehicles", this.createVehiclesJson());
        obj.Add("Achievements", this.createAchievementsJson());
        obj.Add("Checkpoints", this.createCheckpointsJson());
        obj.Add("Items", this.createItemsJson());
        obj.Add("Events", this.createEventjson());
        return obj;
    }

    private int characterBought()
    {
        // Bitmask with bit n set when the character whose ID is n is bought, e.g. IDs 0 and 2
        // bought give 1 + 4 = 5. Pow works in float and is cast back to int.
        int boughtMask = 0;

        foreach (FreakData.Character ch in PlayerProgression.Characters)
        {
            if (ch.Bought == true)
            {
				int i = (int)ch.ID;
                boughtMask += (int)Mathf.Pow(2f, i);
            }
        }
            
        return boughtMask;
    }

    private JSONArray createCharactersJson()
    {
        JSONArray jarray = new JSONArray();

        foreach (FreakData.Character ch in PlayerProgression.Characters)
        {
            JSONObject obj = new JSONObject();
            obj.Add("Id", (int)ch.ID);
            obj.Add("Level", ch.CurrentLevel);
            jarray.Add(obj);
        }

        return jarray;
    }

    private int vehicleBought()
    {
        // Same bitmask for vehicles keyed by GetID, e.g. IDs 1 and 3 bought give 2 + 8 = 10.
        int boughtMask = 0;

        foreach (FreakData.Vehicle ve in PlayerProgression.Vehicles)
        {
            if (ve.Bought == true)
            {
				int i = (int)ve.GetID();
                boughtMask += (int)Mathf.Pow(2f, i);
            }
        }
            
        return boughtMask;
    }

    private JSONArray createVehiclesJson()
    {
        JSONArray jarray = new JSONArray();

        foreach (FreakData.Vehicle ve in PlayerProgression.Vehicles)
        {
            JSONObject obj = new JSONObject();
            obj.Add("Id", (int)ve.GetID());
            // Packs four upgrade counts into decimal digits: top speed 3, spin 1, tire 0,
            // suspension 2 give 3102. Each count keeps its own digit only while it is below 10.
            int upgrade = 0;
            upgrade += ve.TopSpeedUpgrades * 1000;
            upgrade += ve.SpinUpgrades * 100;
            upgrade += ve.TireUpgrades * 10;
            upgrade += ve.SuspensionUpgrades;
            obj.Add("Upgrade", upgrade);
            jarray.Add(obj);
        }

        return jarray;
    }

    private JSONArray createAchievementsJson()
    {
        JSONArray jarray = new JSONArray();

        // One entry per achievement, with its type as Id, the levels completed and the done flag.
        foreach (Achievement a in AchievementManager.Achievements)
        {
            JSONObject obj = new JSONObject();
            obj.Add("Id", (int)a.AchievementType);
            obj.Add("Progress", a.LevelsCompleted);
            obj.Add("Complete", a.IsDone);
            jarray.Add(obj);
        }

        return jarray;
    }

    private JSONObject createBaseJson() 
    {
        return new JSONObject
            {
                {error_code, 1},
                {"Credit", PlayerProgression.Credits},
                {"PremiumCredit", PlayerProgression.PremiumCredits},              
            };
    }

    private JSONObject createStatsJson()
    {
        return new JSONObject
            {
                {"Time", (int)PlayerProgression.Stats.OverallGametime},
				{"Meters", (int)PlayerProgression.Stats.MetersTravelled},             
            };
    }

    private JSONArray createCheckpointsJson()
    {
        JSONArray jarray = new JSONArray();

        // count runs across episodes, so Id is a global 1-based checkpoint number while E is the
        // zero-based episode index. With two checkpoints in episode 0, the first checkpoint of
        // episode 1 gets E 1 and Id 3.
        int count = 0;

        for (int i = 0; i < PlayerProgression.Episodes.Count; i++)
        {
            FreakData.Episode e = PlayerProgression.Episodes[i];

            for (int j = 0; j < e.Checkpoints.Count; j++)
            {
                CheckpointData c = e.Checkpoints[j];
                JSONObject obj = new JSONObject();
                obj.Add("E", i);
                count++;
                obj.Add("Id", count);

                // Nothing counts unless objective 0 is done. Then it adds 4, plus 2 and 1 for
                // objectives 1 and 2 on a normal checkpoint, or a flat 8 on a boss checkpoint. A
                // normal checkpoint with objectives 0 and 2 done gives 5; a cleared boss gives 12.
                int star = 0;

                if (c.Objectives[0].Done)
                {
                    star += 4;
                    if (!c.Boss)
                    {
                        if (c.Objectives[1].Done)
                        {
                            star += 2;
                        }
                        if (c.Objectives[2].Done)
                        {
                            star += 1;
                        }
                    }
                    else
                    {
                        star += 8;
                    }
                }
                    
                obj.Add("Star", star);
                jarray.Add(obj);
            }
        }

        return jarray;
    }

    private JSONArray createItemsJson()
    {
        JSONArray jarray = new JSONArray();

        // Only each item's Count is sent, placed by list index, with no id.
        for (int i = 0; i < PlayerProgression.FreakItems.Count; i++)
        {
            jarray.Add(PlayerProgression.FreakItems[i].Count);
        }

        return jarray;
    }

    private JSONArray createEventjson()
    {
        return new JSONArray();
    }

    private JSONObject createSignInJson()
    {
        return new JSONObject
            {
                {error_code, 2},
                {"total", PlayerProgression.TotalSigninDay},
                {"current", PlayerProgression.CurrentSigninDay}
            };
    }

    private JSONObject createStartJson()
    {
        return new JSONObject
            {
                {error_code, 3},
				{"episode", (int)GameInfo.CurrentEpisodeData.Code},
                {"checkPoint", GameInfo.CurrentCheckpoint},
				{"character", (int)GameInfo.CurrentCharacter.ID},
				{"vehicle", (int)GameInfo.CurrentVehicle.GetID()}                
            };
    }

    private JSONObject createEndJson()
    {
        JSONObject obj = new JSONObject();
        obj.Add(error_code, 4);
		obj.Add("episode", (int)GameInfo.CurrentEpisodeData.Code);
        obj.Add("checkPoint", GameInfo.CurrentCheckpoint);
		obj.Add("character", (int)GameInfo.CurrentCharacter.ID);
		obj.Add("vehicle", (int)GameInfo.CurrentVehicle.GetID());

        // Unlike the checkpoint list, each of objectives 0, 1 and 2 adds 4, 2 or 1 on its own,
        // with no boss case and no need for objective 0; objectives 1 and 2 done give 3. The
        // current checkpoint must have at least three objectives.
        int star = 0;

        if(GameInfo.CurrentCheckpointData.Objectives[0].Done)
        {
            star += 4;
        }

        if(GameInfo.CurrentCheckpointData.Objectives[1].Done)
        {
            star += 2;
        }

        if(GameInfo.CurrentCheckpointData.Objectives[2].Done)
        {
            star += 1;
        }

        obj.Add("Star", star);
        return obj;
    }

	private JSONObject createUseGemJson(string type, int cost)
	{
		JSONObject obj = new JSONObject();
		obj.Add(error_code, 5);
		obj.Add("type", type);
		obj.Add("Cost", cost);
        // The remaining balance is the current PremiumCredits minus cost, e.g. 120 with a cost of
        // 50 reports 70.
        int gemsLeft = PlayerProgression.PremiumCredits - cost;
		obj.Add("GEMS", gemsLeft);
		return obj;
	}

    private JSONObject createUseCreditJson(string type, int cost)
    {
        JSONObject obj = new JSONObject();
        obj.Add(error_code, 6);
        obj.Add("type", type);
        obj.Add("Cost", cost);
        // Same calculation for normal credits, e.g. 1000 with a cost of 300 reports 700.
        int creditsLeft = PlayerProgression.Credits - cost;
        obj.Add("Credits", creditsLeft);
        return obj;
    }

    public void tryGetIapSetting()
    {
        // Without a login, only tryLogin is called and no settings request is made.
        if (VkSDK.Instance.mSdkLoginSuccess)
        {
            // Cleared before the request because getIapSettingEvent retries only while this flag
            // is false.
            mSdkIapSettingEnd = false;
            VkSDK.Instance.getIapSetting(getIapSettingEvent);
            StartCoroutine(getIapSettingCountDown());
        }
        else
        {
            VkSDK.Instance.tryLogin();
        }
    }

    /// <summary>
    /// Waits up to ten one-second steps and leaves early once the flag turns true. Either way it
    /// sets the flag to true, which stops any further retries.
    /// </summary>
    IEnumerator getIapSettingCountDown()
    {
        int time = 10;
        while (time > 0 && !mSdkIapSettingEnd)
        {
            time--;
            yield return new WaitForSeconds(1f);
        }
        mSdkIapSettingEnd = true;
    }

    public void getIapSettingEvent(bool success, JSONArray iapSetting)
    {
        if (success)
        {
            // On success the purchase handler is rebuilt from the received settings array.
            GameInfo.CurrentIapHandler = new AndroidIapHandler(iapSetting);
            VkSDK.Instance.mSdkIapSettingSuccess = true;
            mSdkIapSettingEnd = true;
        }
        else
        {
            // A failed reply re-requests at once, repeating until success or until the countdown
            // sets the flag.
            if (!mSdkIapSettingEnd)
            {
                VkSDK.Instance.getIapSetting(getIapSettingEvent);
            }
        }
    }

    public void tryGetAllSettings()
    {
        if (VkSDK.Instance.mSdkLoginSuccess)
        {
            mSdkAllSettingEnd = false;
            // Here the countdown starts before the request; the flag is already false either way,
            // so retries are armed.
            StartCoroutine(getAllSettingCountDown());
            VkSDK.Instance.getAllSetting(getAllSettingEvent);
        }
        else
        {
            VkSDK.Instance.tryLogin();
        }
    }

    IEnumerator getAllSettingCountDown()
    {
        int time = 10;
        while (time > 0 && !mSdkAllSettingEnd)
        {
            time--;
            yield return new WaitForSeconds(1f);
        }
        mSdkAllSettingEnd = true;
    }

    public void getAllSettingEvent(bool success, JSONObject noticeData, JSONArray giftsData)
    {
        if (success)
        {
            // The flag is set first, then gifts are merged before the notice is handled.
            mSdkAllSettingEnd = true;
            HandleGifts(giftsData);
            HandleNotice(noticeData);
        }
        else
        {
            if (!mSdkAllSettingEnd)
            {
                VkSDK.Instance.getAllSetting(getAllSettingEvent);
            }
        }
    }

    void HandleGifts(JSONArray jsonArray)
    {
        // ST/ET and CS/CE are parsed with Convert.ToDateTime under the invariant culture, whatever the
        // device's region. A string it cannot parse throws and stops the rest of the list.
        foreach (JSONValue val in jsonArray)
        {
            var giftObj = val.Obj;
            int id = (int)giftObj.GetNumber("ID");
            string st_String = giftObj.GetString("ST");
            DateTime st= Convert.ToDateTime(st_String, CultureInfo.InvariantCulture);
            string et_String = giftObj.GetString("ET");
            DateTime et = Convert.ToDateTime(et_String, CultureInfo.InvariantCulture);
            int type = (int)giftObj.GetNumber("CT");
            string cs_String = giftObj.GetString("CS");
            DateTime cs = Convert.ToDateTime(cs_String, CultureInfo.InvariantCulture);
            string ce_String = giftObj.GetString("CE");
            DateTime ce = Convert.ToDateTime(ce_String, CultureInfo.InvariantCulture);
            //礼品包已领取过一次
            if (PlayerProgression.GiftPacks.ContainsKey(id))
            {
                // A known pack keeps its stored reclaimed and maxReclaim counts; only the dates
                // and the cycle type come from the server.
                int reclaimed = PlayerProgression.GiftPacks[id].reclaimed;
                int maxReclaim = PlayerProgression.GiftPacks[id].maxReclaim;
                GiftPack updatedPack = new GiftPack(id, st, et, (GiftPack.cycleType)type,cs, ce, maxReclaim, reclaimed);
                PlayerProgression.GiftPacks[id] = updatedPack;
            }
            //第一次获得 
            else
            {
                // A new pack starts with maxReclaim 1 and reclaimed 0. Ids 2001 and 2002 raise
                // maxReclaim to 4 and 5, and any other id keeps 1.
                GiftPack giftPack = new GiftPack(id, st, et, (GiftPack.cycleType)type, cs, ce, 1, 0);
                if (id < 2000)
                {
                    PlayerProgression.GiftPacks.Add(id, giftPack);
                }
                else
                {
                    if (id == 2001)
                    {
                        giftPack.maxReclaim = 4;
                    }
                    else if (id == 2002)
                    {
                        giftPack.maxReclaim = 5;
                    }
                    PlayerProgression.GiftPacks.Add(id, giftPack);
                }                
            }
        }
    }

    void HandleNotice(JSONObject obj)
    {
        // A notice is taken only when both Title and Content exist; otherwise the earlier title,
        // content and ShowNotice stay as they were.
        if (obj.ContainsKey("Title") && obj.ContainsKey("Content"))
        {
            title = obj.GetString("Title");
            content = obj.GetString("Content");
            // Turns each two-character backslash-n sequence in the server text into a real line
            // break.
            content = content.Replace("\\n", "\n");
            GameInfo.ShowNotice = true;
        }
    }

}
