/*
 * Builds a test scene for Android notifications: an AndroidNotificationTest with two status
 * labels, plus buttons that start simple or looping notifications or cancel them.
 */
namespace Example.Scenes
{
    public static class NotificationTestBuilder
    {
        [Scene("NotificationTest")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var test = canvas.Add<AndroidNotificationTest>("AndroidNotificationTest");
            test.notificationsEnabled = Kit.Label(canvas, "notificationsEnabled");
            test.notificationsSupported = Kit.Label(canvas, "notificationsSupported");
            Kit.Button(canvas, "InitializeSimpleNotifications", test.InitializeSimpleNotifications);
            Kit.Button(canvas, "InitializeLoopNotifications", test.InitializeLoopNotifications);
            Kit.Button(canvas, "Cancel", test.Cancel);
        }
    }
}
