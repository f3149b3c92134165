/*
 * Applies the results of purchases, shares and watched ads to the player's progression. Each
 * handler grants fuel, gems or coins, lowers the matching daily ad counter, clears the loading
 * mask on whichever menu or game UI exists, and saves the player data. The static callbacks are
 * independent entry points. TryRefreshADTime is the shared step that resets the daily ad and spin
 * counts once their stored midnight refresh time has passed. The singleton instance is only
 * created and given an empty Init.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class DDService {

	private bool isReady = false;
	private static bool _billingDebugMode;

	private static DDService instance = null;
	/// <summary>
	/// Creates the single instance on first read and calls Init on it once, right after
	/// construction.
	/// </summary>
	public static DDService Instance {
		get {
			if(instance == null){
				instance = new DDService();
				instance.Init();
				Debug.Log("Billing services created");
			}
			return instance;
		}
	}

	public void Init(){
	}

    /// <summary>
    /// Handles fuel purchases by id: "1fullfuel" and "fullfuel" raise fuel to MaxFuel, and "1fuel"
    /// adds one unit. Fuel is never pushed past MaxFuel and is never lowered when it is already
    /// above it. Player data is saved for every id, including ids that match neither branch.
    /// </summary>
    public static void OnPurchaseGasSuccess(string id) {
        //购买全体力
        if (id == "1fullfuel" || id == "fullfuel") {
            if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {
                PlayerProgression.Fuel = PlayerProgression.MaxFuel;
            }
            if (UIManagerMenu.instance != null) {
                UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
                UIManagerMenu.instance.UpdateStats();
            } else if (UIManagerGame.instance != null) {
                UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
            }
            // Only an item whose Type is "1fullfuel" sets the once-a-day refresh time; a plain
            // "fullfuel" item skips this.
            if (GameInfo.CurrentIapHandler.PurchasableItems.Find(x => x.ID.Equals(id)).Type.Equals("1fullfuel")) {
                DateTime date = DateTime.Now.AddDays(1);
                // Next refresh is the coming local midnight: a purchase at 15:40 gives 00:00 of
                // the following day.
                PlayerProgression.NextOneYuanFullFuelRefreshTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);//刷新购买时间
                FuelDialog.Instance.Refresh();
            }
        }
        else if (id == "1fuel") {//1元1瓶气，只有一个内购点
            // Fuel rises by one only when it is below MaxFuel, and only in that case are the daily
            // counts checked for a reset.
            if (PlayerProgression.Fuel < PlayerProgression.MaxFuel) {//不加满气
                PlayerProgression.Fuel++;//加一格气
                TryRefreshADTime();//如果过了第二天刷新两倍气的广告次数
            }
            // Runs even when fuel was already full, and never takes the count below zero. If
            // TryRefreshADTime has just reset it to 10, it ends at 9.
            if (PlayerProgression.FuelADTimes > 0) {
                PlayerProgression.FuelADTimes -= 1;
            }
            if (UIManagerMenu.instance != null) {
                UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
                UIManagerMenu.instance.UpdateStats();
            } else if (UIManagerGame.instance != null) {
                UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
            }
        }
        BellariaUtils.SavePlayerData();
    }

    /// <summary>
    /// On a successful share, grants the sign-in reward for the current day when signing in is
    /// still open, otherwise the reward for the previous day. It then moves the share refresh to
    /// the next local midnight, saves, and shows the reward dialog. A failed share changes nothing.
    /// </summary>
    public static void OnShareFinished(bool success) {
        if (success) {
            SignReward reward;
            if (SigninPanel.Instance.CanSignin())
            {
                reward = SigninPanel.Instance.GetSigninRewardItem(PlayerProgression.CurrentSigninDay);
            }
            else
            {
                // Example: CurrentSigninDay 4 with today's sign-in already done gives the day 3
                // reward.
                reward = SigninPanel.Instance.GetSigninRewardItem(PlayerProgression.CurrentSigninDay - 1);
            }
            DateTime tomorrow = DateTime.Now.AddDays(1);
            PlayerProgression.NextShareRewardRefreshTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
            // The reward is applied before SavePlayerData, so the save comes after it.
            SigninPanel.Instance.GetSigninReward(reward);
            BellariaUtils.SavePlayerData();

            //Here show reward process
            #region 显示分享获得的奖励
            UIManagerMenu.instance.ShowRewardDialog(new List<SignReward>() { reward });
            #endregion
        }
        
    }

    /// <summary>
    /// Overload that takes a result code: it logs the code on failure, then always hands on to the
    /// single-argument handler.
    /// </summary>
    public static void OnShareFinished(bool success, int retCode) {
        if (!success) {
            Debug.Log("SignInRequestADError : " + retCode);
        }
        OnShareFinished(success);
    }

	/// <summary>
	/// A successful menu share sets ShareFinished, grants 100 premium credits and saves. The menu
	/// refresh is skipped when no UIManagerMenu instance exists, but the credits are still granted.
	/// </summary>
	public static void OnMenuSharedFinished(bool success) {
		if (success){

			PlayerProgression.ShareFinished = true;
			
			if(UIManagerMenu.instance != null){
				UIManagerMenu.instance.HideMenuShareDialog();
				UIManagerMenu.instance.RefreshShareButton();
			}
			BellariaUtils.AddPremiumCredits(Constants.MENU_SHARE_REWARD);
			BellariaUtils.SavePlayerData();
		}
		
    }

    public static void OnInGameShareFinished(bool success) {
        if (success) {
            // The double reward depends on VictoryADTimes, which the daily reset sets to 5.
            bool canGetDouble = PlayerProgression.VictoryADTimes > 0;
            if (canGetDouble) {//申请双倍成功有权利获得双倍
                // Adds TokenCount to Credits again and passes it to GetToken, then uses up one of
                // the day's VictoryADTimes.
                PlayerProgression.Credits += GameEvents.instance.TokenCount;
                GameEvents.instance.GetToken(GameEvents.instance.TokenCount);
                PlayerProgression.VictoryADTimes -= 1;
                UIManagerGame.instance.victoryAdButtonClicked = true;
                // These child paths must exist under VictoryPanel, since FindChild returns null
                // when a path is not found.
                UIManagerGame.instance.VictoryPanel.transform.FindChild("Right Container/SharePanel/denied").gameObject.SetActive(true);
                // Shows the remaining count over the fixed daily total, e.g. "4/5" after the first
                // use.
                UIManagerGame.instance.VictoryPanel.transform.FindChild("Right Container/SharePanel/count").GetComponent<TextMesh>().text =
                    string.Format("{0}/{1}", PlayerProgression.VictoryADTimes, Constants.VICTORY_AD_TIME_PERDAY);
                UIManagerGame.instance.ShowRewards(UIManagerGame.instance.VictoryPanel.transform.FindChild("Rewards Container"));
                UIManagerGame.instance.UpdateCredits(PlayerProgression.Credits);
            }
        }
    }

    /// <summary>
    /// Unlike the share overload above, this one runs the handler first and logs the failure code
    /// afterwards.
    /// </summary>
    public static void OnInGameShareFinished(bool success, int retCode) {
        OnInGameShareFinished(success);
        if (!success) {
            Debug.Log("OnVictoryRequestADFailed : " + retCode);
        }
    }
    #region 支付成功
    /// <summary>
    /// Grants a purchase by the Type of the item found for the id. GEM marks the player as paid and
    /// adds premium credits equal to the item's Value. "1fullfuel" sets the next-midnight limit and
    /// fills fuel, and "fullfuel" only fills fuel. Any other type grants nothing but still updates
    /// the UI and saves.
    /// </summary>
    public static void OnCommonPurchaseSuccess(string id) {
        PurchaseItem item = GameInfo.CurrentIapHandler.PurchasableItems.Find(x => x.ID.Equals(id));
        switch (item.Type) {
            case "GEM":
                PlayerProgression.Paid = true;//标记用户付费了
                // The int cast drops any fraction, e.g. 60.9 becomes 60.
                BellariaUtils.AddPremiumCredits((int)item.Value);

                // The charge is counted by the menu counter when it exists, otherwise by the
                // in-game one, never by both.
                if (StatsCounter_Menu.instance != null) {
                    StatsCounter_Menu.instance.AddChargeCount();
                }
                else if (StatsCounter.instance != null) {
                    StatsCounter.instance.AddCharge();
                }

                break;
            case "1fullfuel":
                // The refresh time is set before FuelDialog refreshes, so the dialog reads the new
                // limit.
                DateTime date = DateTime.Now.AddDays(1);
                PlayerProgression.NextOneYuanFullFuelRefreshTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);//刷新购买时间
                FuelDialog.Instance.Refresh();
                if (PlayerProgression.Fuel < PlayerProgression.MaxFuel)
                    PlayerProgression.Fuel = PlayerProgression.MaxFuel;
                break;
            case "fullfuel":
                if (PlayerProgression.Fuel < PlayerProgression.MaxFuel)
                    PlayerProgression.Fuel = PlayerProgression.MaxFuel;
                break;
        }
        // The menu UI takes priority. The game UI only gets its mask cleared when no menu instance
        // exists, and its stats are not updated here.
        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.UpdateStats();
            UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
        }
        else if (UIManagerGame.instance != null) {
            UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
        }

        BellariaUtils.SavePlayerData();
    }
    /// <summary>
    /// Each watched gem ad gives 10 premium credits. The counter only drops while it is above zero,
    /// so a watch at zero still pays and leaves the count at 0.
    /// </summary>
    public static void OnGemWatchADSuccess() {
        BellariaUtils.AddPremiumCredits(Constants.GEM_AD_REWARD);

        if (PlayerProgression.GemADTimes > 0) {
            PlayerProgression.GemADTimes -= 1;
        }
        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.UpdateStats();
            UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
        }
        else if (UIManagerGame.instance != null) {
            UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
            UIManagerGame.instance.UpdatePremiumCredits(PlayerProgression.PremiumCredits);
        }
        BellariaUtils.SavePlayerData();
    }
    /// <summary>
    /// Same flow as the gem reward, but with 10000 coins and CoinADTimes; in game, the coin total
    /// is refreshed instead of premium credits.
    /// </summary>
    public static void OnCoinWatchADSuccess() {
        BellariaUtils.AddCredits(Constants.COIN_AD_REWARD);

        if (PlayerProgression.CoinADTimes > 0) {
            PlayerProgression.CoinADTimes -= 1;
        }
        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.UpdateStats();
            UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
        }
        else if (UIManagerGame.instance != null) {
            UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
            UIManagerGame.instance.UpdateCredits(PlayerProgression.Credits);
        }
        BellariaUtils.SavePlayerData();
    }
    #endregion

    #region 支付失败
    /// <summary>
    /// Clears the loading mask and shows the failure dialog on one UI, menu first, then refreshes
    /// stats on the menu only; progression is not touched.
    /// </summary>
    public static void OnCommonPurchaseFailure(string id) {

        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
            UIManagerMenu.instance.ShowPurchaseFailedDialog();
        } else if (UIManagerGame.instance != null) {
            UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
            UIManagerGame.instance.ShowPurchaseFailedDialog();
        }

        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.UpdateStats();
        }
    }
    #endregion

    #region 创建订单成功
    /// <summary>
    /// Only hides the loading mask, menu first, when an order is created; no progression changes.
    /// </summary>
    public static void OnCommonCreateOrderSuccess() {
        if (UIManagerMenu.instance != null) {
            UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
        }
        else if (UIManagerGame.instance != null) {
            UIManagerGame.instance.SetLoadingMask(false, "Facebook.Processing");
        }
    }
    #endregion


    /// <summary>
    /// 尝试刷新广告购买时间
    /// </summary>
    public static void TryRefreshADTime() { 
        // Uses local time, matching the local-midnight values the other handlers write.
        DateTime now = System.DateTime.Now;
        bool needRewrite = false;

        // Ad counters reset at most once per day, because afterwards AdTimesRefreshTime is the
        // coming midnight. Example: a call at 09:00 after last midnight has passed sets fuel 10,
        // gem 5, coin 5 and victory 5, and moves the time to the next 00:00.
        if (now > PlayerProgression.AdTimesRefreshTime) { //可赠送气的广告购买次数刷新
            DateTime date = now.AddDays(1);
            PlayerProgression.AdTimesRefreshTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);//下次刷新时间
            //修改气的广告次数
            PlayerProgression.FuelADTimes = Constants.FUEL_AD_TIME_PERDAY;//这里设置后一天的最多看广告次数
            PlayerProgression.GemADTimes = Constants.GEM_AD_TIME_PERDAY;
            PlayerProgression.CoinADTimes = Constants.COIN_AD_TIME_PERDAY;
            PlayerProgression.VictoryADTimes = Constants.VICTORY_AD_TIME_PERDAY;
            needRewrite = true;
        }
        // Spin counts have their own refresh time, so either block can run without the other.
        if (now > PlayerProgression.NextRefreshSpinWheelTime) {
            DateTime date = now.AddDays(1);
            PlayerProgression.NextRefreshSpinWheelTime = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);//下次刷新时间
            PlayerProgression.FreeSpinCount = Constants.SPIN_WHELL_FREE_TIME_PERDAY;
            PlayerProgression.ADSpinCount = Constants.SPIN_WHELL_AD_TIME_PERDAY;
            needRewrite = true;
        }
        // Saves only when a reset happened, so routine calls leave the stored data as it is.
        if (needRewrite) {
            BellariaUtils.SavePlayerData();
        }
    }
}
