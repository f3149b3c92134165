using Xunit;

public class MenuRulesTests
{
	[Fact]
	public void TranslationFallsBackToKeyAndPlacesArgument()
	{
		Translatable.Init();
		Assert.Equal("Common.Next", Translatable.GetTranslation("Common.Next"));
		Assert.Equal("Challenge.BeatTime 1:23", Translatable.GetTranslation("Challenge.BeatTime", " 1:23", false));
		Assert.Equal("送达3个袋子", Translatable.GetTranslation("Challenge.DeliverSacks_1", "3"));
	}
}
