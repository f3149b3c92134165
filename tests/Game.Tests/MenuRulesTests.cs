/*
 * Checks menu rules away from the main flows: translation fallback and argument placement, the
 * sign-in cycle and its wrap after the last day, purchases that never pay, the highlight's rocking
 * and a corner element's place as the world width changes, and the loading mask's timeout.
 */
using UnityEngine;
using Xunit;

public class MenuRulesTests
{
	[Fact]
	public void TranslationFallsBackToKeyAndPlacesArgument()
	{
		Translatable.Init();
		// A key with no translation comes back as the key itself.
		Assert.Equal("Common.Next", Translatable.GetTranslation("Common.Next"));
		// With false, the argument is appended straight after the key, its leading space kept.
		Assert.Equal("Challenge.BeatTime 1:23", Translatable.GetTranslation("Challenge.BeatTime", " 1:23", false));
		// The Chinese table places the argument 3 inside its DeliverSacks_1 text.
		Assert.Equal("送达3个袋子", Translatable.GetTranslation("Challenge.DeliverSacks_1", "3"));
	}

	[Fact]
	public void SigninGivesOneRewardADayAndStartsOverAfterTheLastDay()
	{
		Player.Start();
		Player.Do("wait 12");
		Player.TutorialsDone();
		// Closing the settings' notice the run's first main menu shows opens the day's sign-in.
		string screen = Player.Do("tap Play Button", "wait 2", "key escape");
		Assert.Contains("UI/Signin Panel/Sign Button", screen);
		int credits = PlayerProgression.Credits;

		screen = Player.Do("tap Sign Button");
		// Day one pays 2000 coins and the reward dialog shows that amount.
		Assert.Equal(credits + 2000, PlayerProgression.Credits);
		Assert.Contains("UI/Reward Dialog/Entry(Clone)/Amount: 2000", screen);
		Assert.Equal(1, PlayerProgression.CurrentSigninDay);
		// A second tap on the same day pays nothing.
		Player.Do("tap Sign Button");
		Assert.Equal(credits + 2000, PlayerProgression.Credits);

		PlayerProgression.CurrentSigninDay = 6;
		// Day 6 is the last; a refresh time in the past makes the next sign due.
		PlayerProgression.NextSignRefreshTime = System.DateTime.Now.AddMinutes(-1);
		int gems = PlayerProgression.PremiumCredits;
		Player.Do("tap Sign Button");
		// The last day pays 30 gems, the day index wraps to 0 and TotalSigninDay counts 2 signs.
		Assert.Equal(gems + 30, PlayerProgression.PremiumCredits);
		Assert.Equal(0, PlayerProgression.CurrentSigninDay);
		Assert.Equal(2, PlayerProgression.TotalSigninDay);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PurchasesAreNeverPaid()
	{
		Player.Start();
		Player.Do("wait 3");
		Assert.Empty(GameInfo.CurrentIapHandler.PurchasableItems);
		int gems = PlayerProgression.PremiumCredits;
		// The handler offers nothing, so this purchase fails: no gems, the failed dialog shown and
		// the loading mask hidden.
		Shop.doIapPurchase(new PurchaseItem { ID = "gems_100", Name = "Gems", Type = "GEM", Value = 100 });
		Player.Do("wait 1");
		Assert.Equal(gems, PlayerProgression.PremiumCredits);
		Assert.True(UIManagerMenu.instance.PurchaseFailedDialog.activeSelf);
		Assert.False(UIManagerMenu.instance.LoadingMask.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AHighlightRocksBothWaysAndACornerElementFollowsTheWorldSize()
	{
		Player.Start();
		Player.Do("wait 3");
		Transform highlight = new GameObject("Highlight").AddComponent<HilightRotator>().transform;
		RepositionGUIWorldPosition corner = new GameObject("Corner").AddComponent<RepositionGUIWorldPosition>();
		corner.Position = Enums.GUIPosition.TopRight;
		corner.Margin = new Vector2(1f, 1f);
		float low = 0f, high = 0f;
		// Samples every 0.1 s for 4 s; DeltaAngle turns 335 into -25, so both swings are compared
		// as signed angles.
		for (int i = 0; i < 40; i++)
		{
			Player.Do("wait 0.1");
			float z = Mathf.DeltaAngle(0f, highlight.eulerAngles.z);
			low = Mathf.Min(low, z);
			high = Mathf.Max(high, z);
		}
		Assert.True(high > 24.9f && low < -24.9f, low + " .. " + high);

		// A 4:3 screen narrows the world when the game works out its size.
		float wide = GameInfo.GetWorldWidth();
		// TopRight with a 1 unit margin sits at half the world width less 1.
		Assert.Equal(wide / 2f - 1f, corner.transform.position.x, 3);
		UnityEngine.Screen.width = 960;
		// Init works the world size out again after the width change, and the corner follows the
		// new width.
		GameInfo.Init();
		Assert.True(GameInfo.GetWorldWidth() < wide - 4f);
		Assert.Equal(GameInfo.GetWorldWidth() / 2f - 1f, corner.transform.position.x, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoadingMaskHidesItselfWhenItsTimeoutRunsOut()
	{
		Player.Start();
		Player.Do("wait 5");
		GameObject mask = UIManagerMenu.instance.LoadingMask;
		// A 2 second timeout: at 1.5 s the mask is up and back is blocked, at 2.5 s both are
		// cleared.
		UIManagerMenu.instance.SetLoadingMask(true, 2f);
		Player.Do("wait 1.5");
		Assert.True(mask.activeSelf);
		Assert.True(MenuEvents.instance.BackButtonDisabled);
		Player.Do("wait 1");
		Assert.False(mask.activeSelf);
		Assert.False(MenuEvents.instance.BackButtonDisabled);
	}
}
