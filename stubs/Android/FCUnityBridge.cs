// Stand-in for the publisher SDK's Java class com.selrivik.FCUnityBridge: init succeeds, no ads, share fails, exit is confirmed; settings come from sdk-settings.json.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Android
{
	public static class FCUnityBridge
	{
		// Where init asked every answer to be sent.
		static string gameObjectName, callbackName;

		public static void init(string gameObject, string callback, int orientation, string extra)
		{
			gameObjectName = gameObject;
			callbackName = callback;
			Answer(100);
			// The settings (notice and gift packs) follow the init answer; without the file they fail.
			string path = Path.Combine(AppContext.BaseDirectory, "Android", "sdk-settings.json");
			if (!File.Exists(path)) {
				Answer(103);
				return;
			}
			JObject settings = JObject.Parse(File.ReadAllText(path));
			settings["errCode"] = 102;
			UnityPlayer.UnitySendMessage(gameObjectName, callbackName, settings.ToString(Formatting.None));
		}

		public static void exit() { Answer(400); }
		public static void FriendShare() { Answer(701); }
		public static void WeiXinShare() { Answer(701); }
		public static bool CanShowAD() { return false; }
		public static void RequestAD() { Answer(901); }

		static void Answer(int errCode) { UnityPlayer.UnitySendMessage(gameObjectName, callbackName, "{\"errCode\":" + errCode + "}"); }
	}
}
