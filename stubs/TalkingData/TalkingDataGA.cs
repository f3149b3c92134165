// Stand-in for TalkingDataGA (TalkingData game analytics SDK): keeps the session it is given; sends nothing.
using System;

public static class TalkingDataGA
{
	static readonly string deviceId = Guid.NewGuid().ToString("N");
	static string appId, channelId;
	static bool started;

	public static void OnStart(string appId, string channelId)
	{
		TalkingDataGA.appId = appId;
		TalkingDataGA.channelId = channelId;
		started = true;
	}

	public static void OnEnd() { started = false; }

	public static string GetDeviceId() => deviceId;
}
