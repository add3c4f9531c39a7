/*
 * Wraps the Android notification plugin: it creates one high-importance channel, schedules
 * one-shot and repeating notifications, and cancels them. Both builders use the same small icon
 * resource, and by default they post to the channel that CreateChannel registers.
 */
using UnityEngine;
using DeadMosquito.AndroidGoodies;

public static class AndroidNotification
{
    const string MAIN_CHANNEL = "regularNotifications";
    public static void CreateChannel()
    {
        AGNotificationManager.CreateNotificationChannel(new NotificationChannel(MAIN_CHANNEL, "Default", AGNotificationManager.Importance.High));
    }

    public static void NewNotification(int id, string title, string content, int delayFromNow, string channel = MAIN_CHANNEL)
    {
        Notification.Builder notification = new Notification.Builder(channel)
            .SetContentTitle(title)
            .SetContentText(content)
            .SetSmallIcon("notify_icon_small");
        
        // The delay is in seconds from local now; for example, 3600 schedules the notification one
        // hour later.
        System.DateTime scheduledTime = System.DateTime.Now.AddSeconds(delayFromNow);
        AGNotificationManager.Notify(id, notification.Build(), scheduledTime);
    }
    public static void NewLoopNotification(int id, string title, string content, System.DateTime initialTime, long intervalMillis, string channel = MAIN_CHANNEL)
    {
        Notification.Builder notification = new Notification.Builder(channel)
            .SetContentTitle(title)
            .SetContentText(content)
            .SetSmallIcon("notify_icon_small");

        // Repeats every intervalMillis milliseconds from initialTime; 86400000 gives a daily
        // repeat.
        AGNotificationManager.NotifyRepeating(null, id, notification.Build(), intervalMillis, initialTime);
    }

    public static void CancelAll()
    {
        AGNotificationManager.CancelAll();
    }

    /// <summary>
    /// Returns a fixed label whether or not anything is scheduled.
    /// </summary>
    public static string GetStatus()
    {
        return "Notificações Marcadas";
    }
}
