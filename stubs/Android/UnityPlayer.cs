// Stand-in for the Java classes com.unity3d.player.UnityPlayer and UnityPlayerActivity: the current activity, and UnitySendMessage reaching the named GameObject on the next frame.
using UnityEngine;

namespace Android
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

		public static void UnitySendMessage(string gameObjectName, string methodName, string message)
		{
			Engine.OnNextFrame(() => {
				GameObject obj = GameObject.Find(gameObjectName);
				if (obj != null)
					obj.SendMessage(methodName, message);
			});
		}
	}

	public static class UnityPlayerActivity
	{
		// The game's thread is the only one here, so the runnable runs at once.
		public static void runOnUiThread(AndroidJavaRunnable action) { action(); }
	}
}
