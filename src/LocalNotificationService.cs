/*
 * Wraps the notification manager in a lazily created singleton and schedules the away reminder.
 * Any pending reminder with id 400 is cancelled first, then a new one is set one day ahead with a
 * translated message.
 */
using UnityEngine;
using System;

public class LocalNotificationService {

    void OnNotificationIdLoaded(int notificationid) {
        Debug.Log("App was laucnhed with notification id: " + notificationid);
    }

    private static LocalNotificationService instance = null;
    public static LocalNotificationService Instance {
        get {
            if (instance == null) {
                instance = new LocalNotificationService();
            }
            return instance;
        }
    }

    #region cross platform shchedule/cancel local notification

    public void ScheculeLocalNotification(int id, string title, string message, int timeInSeconds) {
        LocalNotificationManager.ScheduleNotification(id, title, message, timeInSeconds);
    }

    public void CancelScheculedLocalNotification(int id) {
        LocalNotificationManager.CancelNotification(id);
    }

    #endregion

    public void SetAwayLocalNotification() {
        // Cancelling first leaves at most one pending reminder with id 400.
        CancelScheculedLocalNotification(400);
        // Cast to int, this gives 86400 seconds, or 86399 when the clock ticks between the two
        // UtcNow reads.
        TimeSpan span = DateTime.UtcNow.AddDays(1).Subtract(DateTime.UtcNow);
        ScheculeLocalNotification(400, "大头赛车", Translatable.GetTranslation("Common.AwayNotification", false), (int)span.TotalSeconds);
        Debug.Log("1 days from here " + (int)span.TotalSeconds);
    }

    /// <summary>
    /// Example: 2 minutes and 5 seconds give 125.
    /// </summary>
    public int GetSecondsFromMinutesAndSeconds(int minutes, int seconds) {
        return (minutes * 60) + seconds;
    }
}
