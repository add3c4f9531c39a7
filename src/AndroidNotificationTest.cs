/*
 * Shows whether notifications are enabled and whether notification channels are supported. It also
 * offers handlers that create a low-importance channel and schedule a notification five seconds
 * ahead, either once or repeating, or cancel all. Both scheduling methods register the channel
 * before building, so either one can be called first.
 */
using DeadMosquito.AndroidGoodies;
using UnityEngine;

public class AndroidNotificationTest : MonoBehaviour
{
    public TMPro.TMP_Text notificationsEnabled;
    public TMPro.TMP_Text notificationsSupported;


	private void Start()
	{
        notificationsEnabled.text = "E::" + AGNotificationManager.AreNotificationsEnabled.ToString();
        notificationsSupported.text = "S::" + AGNotificationManager.AreNotificationChannelsSupported.ToString();
    }

	public void InitializeSimpleNotifications()
    {
        var channel = new NotificationChannel(
               "test1",
               "Default",
               AGNotificationManager.Importance.Low
           );
        AGNotificationManager.CreateNotificationChannel(channel);

        // The builder's channel id must match the channel registered just above.
        var nativeBuilder = new Notification.Builder("test1")
       .SetContentTitle("Simple")
       .SetContentText("Notification")
       .SetSmallIcon("notify_icon_small");

        // Notification Setup
        var period = System.DateTime.Now.AddSeconds(5);

        // Fires at the time held in period, five seconds after the call, with id 0.
        AGNotificationManager.Notify(0, nativeBuilder.Build(), period);
    }

    public void InitializeLoopNotifications()
    {
        var channel = new NotificationChannel(
            "test1",
            "Default",
            AGNotificationManager.Importance.Low
        );
        AGNotificationManager.CreateNotificationChannel(channel);

        var nativeBuilder = new Notification.Builder("test1")
       .SetContentTitle("Simple")
       .SetContentText("Notification")
       .SetSmallIcon("notify_icon_small");

        // Notification Setup
        var period = System.DateTime.Now.AddSeconds(5);

        // Uses the same id 0 and start time as the one-off notification; 10000 is passed as a
        // plain number.
        AGNotificationManager.NotifyRepeating(null, 0, nativeBuilder.Build(), 10000, period);
    }

    public void Cancel()
    {
        AGNotificationManager.CancelAll();
    }
}
