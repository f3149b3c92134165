/*
 * Forwards notification scheduling and cancelling to a Java class on Android; on other platforms
 * the calls do nothing. CallStatic keeps one AndroidJavaObject per class name in a static pool. It
 * posts the static call to the current activity's UI thread, so the Java method runs there and not
 * on Unity's thread. Errors while setting up the call are logged as warnings instead of being
 * thrown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 0219
#pragma warning disable 1591

/// <summary>
/// Example class that users of AndroidNative may find useful.
/// </summary>
public class LocalNotificationManager {
    private const string NOTIFICATIONCLASSNAME = "com.pelvonia.freak.UnityPlayerNotificationManager";

    /// <summary>
    /// Bridge objects keyed by Java class name; an entry is created on first use and never removed
    /// here.
    /// </summary>
    private static Dictionary<string, AndroidJavaObject> pool = new Dictionary<string, AndroidJavaObject>();

    private static void CallStatic(string className, string methodName, params object[] args) {
        if (Application.platform == RuntimePlatform.Android) {
            Debug.Log("AN: Using proxy for class: " + className + " method:" + methodName);
            try {
                //java library caching
                AndroidJavaObject bridge;
                // Reuses the cached bridge, so the Java object is built only once per class name.
                if (pool.ContainsKey(className)) {
                    bridge = pool[className];
                } else {
                    bridge = new AndroidJavaObject(className);
                    pool.Add(className, bridge);
                }

                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The call runs later on the UI thread, so an exception thrown there is not caught
                // by the catch below.
                currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                    bridge.CallStatic(methodName, args);
                }));
            } catch (Exception e) {
                Debug.LogWarning(e.Message);
            }
        }
    }

    /// <summary>
    /// Schedules the notification.
    /// </summary>
    /// <param name="id"> Notification ID, can be used to remove notfication </param>
    /// <param name="title"> Notification Title</param>
    /// <param name="message"> Notification Message</param>
    /// <param name="timeInSeconds"> Time in seconds</param>
    public static void ScheduleNotification(int id, string title, string message, int timeInSeconds) {
        // Passes nine arguments in the order the Java method takes them, with the id fourth.
        CallStatic(
         NOTIFICATIONCLASSNAME,
         "ScheduleNotification",
         title,         //notification title
         message,       //notification text
         timeInSeconds, //time in seconds to schedule notification for
         id,            //Notification id
         "androidnative_icon",//notification icon name
         string.Empty,  //Sound Name, FileName.mp3
         true,          //Show on the notification bat when postd
         false,        //loop
         string.Empty   //big image url
         );
    }

    public static void CancelNotification(int id) {
        // Cancels by the same id that was given when scheduling.
        CallStatic(NOTIFICATIONCLASSNAME, "CancelNotification", id);
    }




}
