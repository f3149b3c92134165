using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchCreatesDefaultProgressAndShowsPlay()
	{
		Player.Start();
		string screen = Player.Do("wait 3");
		Assert.Contains("[MenuScene]", screen);
		Assert.Contains("Fuel Text: 10/10", screen);
		Assert.DoesNotContain("Play Button", screen);
		screen = Player.Do("wait 10");
		Assert.Contains("Curtain/Play Button", screen);
		Assert.Empty(Engine.Errors);
	}
}
