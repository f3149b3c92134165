using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Reward = SpinWheelEvent.SpinWheelReward;

public class SpinDailyTests
{
	[Fact]
	public void AFreeSpinSpendsOneSpinAndGrantsTheLandedRewardWhichSurvivesARestart()
	{
		string dir = OpenSpinWheel();
		Player.Do("tap Free Spin Button");
		Assert.Equal(2, PlayerProgression.FreeSpinCount);
		Assert.True(SpinWheelEvent.instance.isSpining);
		// The S key mid-spin starts no second spin.
		Engine.PressKey(KeyCode.S);
		string screen = Player.Do("wait 4");
		Reward won = Assert.Single(SpinWheelEvent.instance.rewards);
		Assert.False(SpinWheelEvent.instance.isSpining);
		Assert.Contains("Free Count: 2/3", screen);
		int[] held = Holdings();
		Assert.Equal(won.Type == Enums.Reward.Credits ? won.Value : 0, held[0]);
		Assert.Equal(won.Type == Enums.Reward.PremiumCredits ? won.Value : 0, held[1]);
		Assert.Equal(won.Type == Enums.Reward.Booster ? won.Value : 0, held[2]);
		Assert.Equal(won.Type == Enums.Reward.Spring, GameInfo.GetFreakItem(Enums.FreakItem.Spring).Bought);
		Assert.Contains("Credits Text: " + held[0], screen);

		Player.Do("quit");
		Player.Start(dir);
		Player.Do("wait 3");
		Assert.Equal(held, Holdings());
		Assert.Equal(2, PlayerProgression.FreeSpinCount);
		Assert.Empty(Engine.Errors);
	}

	// The pick follows the sectors' weights, the wheel turns that sector under the pointer (0 degrees, stopping 1-9 past it)
	// and its reward is the one granted: a first spring only buys the item (one shot).
	[Fact]
	public void TheWheelLandsOnTheWeightedSectorUnderThePointerAndGrantsItsReward()
	{
		OpenSpinWheel();
		List<sector> sectors = SpinWheelEvent.instance.wheel.sectors;
		foreach (sector s in sectors) s.reward.properbility = 0;
		sector chosen = sectors[4];
		// The only weighted sector is landed every time, even with the lowest weight; sectors of weight 0 never are.
		chosen.reward.properbility = 1;
		Assert.Equal(Enums.Reward.Spring, chosen.reward.Type);

		Player.Do("tap Free Spin Button", "wait 4");
		Assert.Same(chosen.reward, Assert.Single(SpinWheelEvent.instance.rewards));
		float angle = chosen.transform.eulerAngles.z;
		Assert.InRange(angle, 350f, 359.9f);
		Assert.All(sectors.Where(s => s != chosen), s => Assert.NotInRange(s.transform.eulerAngles.z, 345f, 360f));
		Assert.True(GameInfo.GetFreakItem(Enums.FreakItem.Spring).Bought);
		Assert.Equal(1, GameInfo.SpringCount);
	}

	// A spin of several sectors picks each one afresh.
	[Fact]
	public void ASpinOfSeveralSectorsPicksEachAfresh()
	{
		OpenSpinWheel();
		SpinWheelEvent spin = SpinWheelEvent.instance;
		spin.StartCoroutine(spin.wheel.DoSpin(0.5f, 12, false));
		Player.Do("wait 16");
		Assert.Equal(12, spin.rewards.Count);
		Assert.True(spin.rewards.Distinct().Count() > 1);
	}

	// Gems and coins add up; a booster or spring not yet bought is only bought (a spring with one shot), later ones add their amount; None grants nothing.
	// More than one reward shows the all-rewards panel, one entry each.
	[Fact]
	public void AddRewardsGrantsEachRewardAndSavesThem()
	{
		string dir = OpenSpinWheel();
		SpinWheelEvent spin = SpinWheelEvent.instance;
		Assert.True(GameInfo.GetFreakItem(Enums.FreakItem.Boost).Bought);
		Assert.False(GameInfo.GetFreakItem(Enums.FreakItem.Spring).Bought);
		foreach (Reward r in new[] { new Reward(Enums.Reward.Credits, 500), new Reward(Enums.Reward.PremiumCredits, 5), new Reward(Enums.Reward.Credits, 1000),
			new Reward(Enums.Reward.Booster, 2), new Reward(Enums.Reward.Spring, 2), new Reward(Enums.Reward.Spring, 3) })
			spin.SpinEnd(r);
		spin.SpinEnd();
		string screen = Player.Do("wait 1");
		Assert.Equal(new[] { 1500, 5, 2 }, Holdings());
		Assert.True(GameInfo.GetFreakItem(Enums.FreakItem.Spring).Bought);
		Assert.Equal(4, GameInfo.SpringCount);
		Assert.Contains("Gems Text: 5", screen);
		Assert.True(spin.allRewardsPanel.activeSelf);
		Assert.Equal(6, spin.allRewardsPanel.GetComponentInChildren<UnityEngine.UI.GridLayoutGroup>().transform.childCount);

		Player.Do("quit");
		Player.Start(dir);
		Player.Do("wait 3");
		Assert.Equal(new[] { 1500, 5, 2 }, Holdings());
		Assert.Equal(4, GameInfo.SpringCount);
	}

	// Before the refresh time the used-up counts stay, the countdown shows and a free spin does nothing; once it has
	// passed, opening the wheel restores 3 free and 10 ad spins and sets the next refresh to the coming midnight.
	[Fact]
	public void SpinCountsRefreshOnceTheDailyRefreshTimeHasPassed()
	{
		string dir = OpenSpinWheel(() => SetSpins(DateTime.Now.AddHours(2)));
		string screen = Player.Do("tap Free Spin Button");
		Assert.Contains("Free Count: 0/3", screen);
		Assert.Contains("AD Count: 0/10", screen);
		Assert.Contains("Tip Text: spinWheel.Spined", screen);
		Assert.Matches(@"Wait Time/Time Text: 0[12] : \d\d : \d\d", screen);
		Assert.False(SpinWheelEvent.instance.isSpining);
		// Nor does the S key; the countdown keeps pace with the time waited.
		Engine.PressKey(KeyCode.S);
		TimeSpan left = Countdown();
		Player.Do("wait 60");
		Assert.False(SpinWheelEvent.instance.isSpining);
		Assert.Empty(SpinWheelEvent.instance.rewards);
		Assert.InRange((left - Countdown()).TotalSeconds, 59, 61);
		Player.Do("quit");

		Player.Start(dir);
		Player.Do("wait 12");
		SetSpins(DateTime.Now.AddMinutes(-1));
		screen = Player.Do("tap Play Button", "wait 2", "tap Spin Wheel Button", "wait 3");
		Assert.Contains("Free Count: 3/3", screen);
		Assert.Contains("AD Count: 10/10", screen);
		Assert.Contains("Tip Text: spinWheel.DoSpin", screen);
		Assert.DoesNotContain("Time Text", screen);
		Assert.Equal(DateTime.Today.AddDays(1), PlayerProgression.NextRefreshSpinWheelTime);
	}

	[Fact]
	public void AnAdSpinMeetsNoAdAndBackReturnsToTheMainMenu()
	{
		OpenSpinWheel();
		string screen = Player.Do("tap AD Spin Button");
		Assert.Contains("No AD Dialog", screen);
		Assert.Equal(10, PlayerProgression.ADSpinCount);
		Assert.True(GameObject.Find("AD Spin Button/Denied Icon").activeSelf);
		Assert.DoesNotContain("No AD Dialog", Player.Do("tap No AD Dialog/Close Button"));

		Player.Do("tap Shop Button", "key escape");
		Assert.Contains("[SpinWheelScene]", Player.Do("screen"));
		Assert.False(SpinWheelEvent.instance.shopPanel.activeSelf);
		Assert.Contains("[SpinWheelScene]", Player.Do("key escape"));
		screen = Player.Do("wait 2");
		Assert.Contains("[MenuScene]", screen);
		Assert.Equal(Enums.Scene.Menu, GameInfo.NextScene);
		Assert.True(UIManagerMenu.instance.MainMenuPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheDailyChallengeOpensTheBonusSceneWhoseScriptsRun()
	{
		Player.Start();
		Player.Do("wait 12");
		Player.TutorialsDone();
		Player.Do("tap Play Button", "wait 3", "key escape", "key escape", "tap Next Button", "wait 2.5");
		Assert.Contains("[DailyScene]", Player.Do("tap Daily Challenge Button", "wait 3"));

		Transform player = GameObject.FindWithTag("Player").transform;
		Transform[] diamonds = GameObject.Find("Diamonds").transform.Cast<Transform>().Where(t => t.name == "Diamond(Clone)").ToArray();
		Assert.Equal(20, diamonds.Length);
		Assert.All(diamonds, d => Assert.InRange(d.position.x, 5f, 100f));
		Assert.All(diamonds, d => Assert.InRange(d.position.y, 2f, 12f));
		Transform camera = Camera.main.transform, parallax = GameObject.Find("Parallax 0.5").transform, magnet = GameObject.Find("Magnet").transform;
		float cameraY = camera.position.y, parallaxY = parallax.position.y, turn = diamonds[0].eulerAngles.z;
		Vector3 magnetAt = magnet.position;

		Player.Do("wait 0.5");
		Assert.True(camera.position.y > cameraY);
		Assert.Equal(parallaxY + (camera.position.y - cameraY) * 0.5f, parallax.position.y, 3);
		Assert.NotEqual(turn, diamonds[0].eulerAngles.z);
		Assert.NotEqual(magnetAt, magnet.position);
		Assert.Equal(2f, Vector3.Distance(magnet.position, player.position), 3);
		Player.Do("tap Daily Button");
		Assert.Equal(Vector3.one, GameObject.Find("Daily Button").transform.localScale);
		// Without a target the camera holds its place.
		SmoothCameraDailyBonus.instance.setNewTarget(null);
		Vector3 held = camera.position;
		Player.Do("wait 0.5");
		Assert.Equal(held, camera.position);
		Assert.Empty(Engine.Errors);
	}

	static string OpenSpinWheel(Action setUp = null)
	{
		string dir = Player.Start();
		Player.Do("wait 12");
		Player.TutorialsDone();
		setUp?.Invoke();
		Assert.Contains("[SpinWheelScene]", Player.Do("tap Play Button", "wait 2", "tap Spin Wheel Button", "wait 3"));
		return dir;
	}

	static void SetSpins(DateTime refresh)
	{
		PlayerProgression.FreeSpinCount = PlayerProgression.ADSpinCount = 0;
		PlayerProgression.NextRefreshSpinWheelTime = refresh;
	}

	static TimeSpan Countdown() { return TimeSpan.Parse(GameObject.Find("Wait Time/Time Text").GetComponent<UnityEngine.UI.Text>().text.Replace(" ", "")); }

	static int[] Holdings() { return new[] { PlayerProgression.Credits, PlayerProgression.PremiumCredits, GameInfo.BoostCount }; }
}
