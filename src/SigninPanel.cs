using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily sign-in: one sign-in per local day, each giving the next reward of Rewards, which starts
/// over after its last day. CurrentSigninDay is the day to sign next, TotalSigninDay counts every
/// sign-in. A share once a day gives a day's reward again (DDService.OnShareFinished).
/// </summary>
public class SigninPanel : MonoBehaviour
{
	private static SigninPanel _instance;
	public static SigninPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<SigninPanel>();
			}
			return _instance;
		}
	}

	public List<SignReward> Rewards = new List<SignReward>()
	{
		new SignReward(Enums.Reward.Credits, 2000),
		new SignReward(Enums.Reward.Credits, 3000),
		new SignReward(Enums.Reward.Booster, 1),
		new SignReward(Enums.Reward.Credits, 5000),
		new SignReward(Enums.Reward.PremiumCredits, 10),
		new SignReward(Enums.Reward.Spring, 1),
		new SignReward(Enums.Reward.PremiumCredits, 30),
	};

	/// <summary>
	/// Signing opens again at the local midnight after the last sign-in.
	/// </summary>
	public bool CanSignin()
	{
		return DateTime.Now > PlayerProgression.NextSignRefreshTime;
	}

	public bool CanShareReward()
	{
		return DateTime.Now > PlayerProgression.NextShareRewardRefreshTime;
	}

	/// <summary>
	/// Grants today's reward, moves on a day, closes signing until the next midnight, saves and
	/// shows the reward. Does nothing when today is already signed.
	/// </summary>
	public void SignButtonClick()
	{
		if (!CanSignin())
		{
			return;
		}
		SignReward reward = GetSigninRewardItem(PlayerProgression.CurrentSigninDay);
		GetSigninReward(reward);
		PlayerProgression.CurrentSigninDay = (PlayerProgression.CurrentSigninDay + 1) % Rewards.Count;
		PlayerProgression.TotalSigninDay++;
		DateTime tomorrow = DateTime.Now.AddDays(1);
		PlayerProgression.NextSignRefreshTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
		BellariaUtils.SavePlayerData();

		UIManagerMenu.instance.ShowRewardDialog(new List<SignReward>() { reward });
	}

	/// <summary>
	/// Days count from 0 and wrap around the table, so day -1 is the last one.
	/// </summary>
	public SignReward GetSigninRewardItem(int day)
	{
		return Rewards[(day % Rewards.Count + Rewards.Count) % Rewards.Count];
	}

	/// <summary>
	/// Grants as the spin wheel does: a first booster or spring only makes the item bought. Other
	/// reward types give nothing. Does not save.
	/// </summary>
	public void GetSigninReward(SignReward reward)
	{
		switch (reward.Type)
		{
			case Enums.Reward.PremiumCredits:
				BellariaUtils.AddPremiumCredits(reward.Amount);
				break;
			case Enums.Reward.Credits:
				BellariaUtils.AddCredits(reward.Amount);
				break;
			case Enums.Reward.Booster:
				var booster = GameInfo.GetFreakItem(Enums.FreakItem.Boost);
				if (!booster.Bought)
				{
					booster.Buy = true;
				}
				else
				{
					GameInfo.BoostCount += reward.Amount;
				}
				break;
			case Enums.Reward.Spring:
				var spring = GameInfo.GetFreakItem(Enums.FreakItem.Spring);
				if (!spring.Bought)
				{
					spring.Buy = true;
				}
				else
				{
					GameInfo.SpringCount += reward.Amount;
				}
				break;
		}
	}
}
