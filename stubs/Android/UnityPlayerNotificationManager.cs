// Stand-in for the Java class com.pelvonia.freak.UnityPlayerNotificationManager: keeps the scheduled and cancelled notifications to be read back.
using System.Collections.Generic;

namespace Android
{
	public static class UnityPlayerNotificationManager
	{
		public class Notification { public int id; public string title, message; public int delay; }

		// Scheduled holds the notifications still pending (a new one replaces the one of the same id); Cancelled the ids cancelled, in order.
		public static List<Notification> Scheduled = new List<Notification>();
		public static List<int> Cancelled = new List<int>();

		public static void ScheduleNotification(string title, string message, int timeInSeconds, int id, string icon, string sound, bool showWhenPosted, bool loop, string bigImageUrl)
		{
			Scheduled.RemoveAll(n => n.id == id);
			Scheduled.Add(new Notification { id = id, title = title, message = message, delay = timeInSeconds });
		}

		public static void CancelNotification(int id)
		{
			Scheduled.RemoveAll(n => n.id == id);
			Cancelled.Add(id);
		}
	}
}
