using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StartScratch
{
	readonly ITestOutputHelper o;
	public StartScratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Scratch()
	{
		string d = Player.Start();
		Player.Do("wait 3");
		PlayerProgression.TutorialCompleted = PlayerProgression.ShopTutorialCompleted = PlayerProgression.CharacterTutorialCompleted = PlayerProgression.AchievementTutorialCompleted = true;
		Player.Do("wait 10", "tap Play Button", "wait 3");
		o.WriteLine(Host.Screen()); o.WriteLine("win " + GameInfo.CurrentWindow + " vk " + (VkSDK.Instance==null) + " disabled " + MenuEvents.instance.BackButtonDisabled + " sdkexit " + VkSDK.Instance.useSdkExit);
		o.WriteLine(Player.Do("key escape"));
		o.WriteLine("win " + GameInfo.CurrentWindow);
		foreach (var e in Engine.Errors) o.WriteLine(e.ToString());
	}
}
