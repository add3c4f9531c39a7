using System;
using System.Linq;
using DeadMosquito.AndroidGoodies;
using EvvoVio.Error;
using EvvoVio.Music;
using SA.iOS.UserNotifications;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The daily reminder, the notification test screen, sharing a photo, the
    /// on-screen log, music and sound.
    /// </summary>
    public class PhoneTests
    {
        /// <summary>
        /// Midnight tomorrow, and the reminder is expected at 09:00 of that day.
        /// </summary>
        static readonly DateTime Tomorrow = DateTime.Today.AddDays(1);

        [Fact]
        public void OnAndroidTheFirstStartSchedulesTheDailyReminderOnce()
        {
            using var s = new Session("Android");
            s.Open("Login");
            var screen = s.Show();
            Assert.Contains("device: channel regularNotifications \"Default\" High", screen);
            // 86400000 ms is 24 × 60 × 60 × 1000, one day.
            Assert.Contains("\"Não se esqueça das missões diárias!\" \"Você está seguindo muito bem no aplicativo. Continue na rotina!\" at "
                + Tomorrow.ToString("yyyy-MM-dd") + " 09:00:00 every 86400000 ms", screen);
            Assert.Single(AGNotificationManager.Notifications);

            AGNotificationManager.Reset();
            s.Open("Login");
            Assert.DoesNotContain("device:", s.Show());
        }

        [Fact]
        public void OptionsShowTheStatusAndRescheduleReplacesWhatIsPending()
        {
            using var s = new Session("Android");
            s.EnterHub();
            s.Run("click ChangeSection2", "wait 1");
            // ChangeSection2 opens the options section, which reports that notifications are
            // scheduled.
            Assert.Contains("notificationStatus: Notificações Marcadas", s.Show());

            AGNotificationManager.Reset();
            // Adds a notification with id 7 and no channel, and rescheduling must leave only the
            // reminder with id 0.
            AGNotificationManager.Notify(7, new Notification.Builder("outro").Build(), DateTime.Now);
            s.Run("click RescheduleNotifications");
            var reminder = Assert.Single(AGNotificationManager.Notifications);
            // Tomorrow.AddHours(9) is tomorrow at 09:00, repeating every day.
            Assert.Equal((0, 86400000L, Tomorrow.AddHours(9)), (reminder.Id, reminder.IntervalMillis, reminder.Time));
            Assert.Equal("regularNotifications", Assert.Single(AGNotificationManager.Channels).Id);
        }

        [Fact]
        public void OnIPhoneTheFirstStartAsksAuthorizationAndAddsOneCalendarRequest()
        {
            using var s = new Session("IPhonePlayer");
            s.Open("Login");
            var screen = s.Show();
            // On iOS the start requests authorization and one repeating request at 09:00, while
            // the Android manager stays empty.
            Assert.Contains("device: ios authorization granted (Sound, Alert)", screen);
            Assert.Contains("device: ios request MorningAlarm \"Não se esqueça das missões diárias!\"", screen);
            Assert.Contains("\" at 09:00, repeating", screen);
            Assert.Single(ISN_UNUserNotificationCenter.PendingRequests);
            Assert.Empty(AGNotificationManager.Notifications);
        }

        [Fact]
        public void TheNotificationTestScreenPostsBothKindsAndCancelsThem()
        {
            using var s = new Session("Android");
            s.Open("NotificationTest");
            var screen = s.Show();
            // The labels print their values with these prefixes.
            Assert.Contains("notificationsEnabled: E::True", screen);
            Assert.Contains("notificationsSupported: S::True", screen);

            s.Run("click InitializeSimpleNotifications");
            Assert.Contains("device: notification 0 [test1] \"Simple\" \"Notification\" at ", s.Show());
            // The simple notification fires once. The loop one below replaces it, since Single
            // still holds, and repeats every 10000 ms.
            Assert.EndsWith(" once", AGNotificationManager.Notifications.Single().ToString());

            s.Run("click InitializeLoopNotifications");
            Assert.EndsWith(" every 10000 ms", AGNotificationManager.Notifications.Single().ToString());

            // Cancel removes the notifications, but the test1 channel stays with Low importance.
            s.Run("click Cancel");
            screen = s.Show();
            Assert.DoesNotContain("device: notification", screen);
            Assert.Contains("device: channel test1 \"Default\" Low", screen);
        }

        [Fact]
        public void SharingSavesToTheGalleryOrTheInstalledAppAndLogsEachToThePanel()
        {
            using var s = new Session("Android");
            s.Open("Login");
            // Each share logs "START SAVING..." followed by its own SAVED line, in the order of
            // the commands.
            s.Run("share GALLERY", "share WHATSAPP", "share INSTAGRAM", "share FACEBOOK");
            var screen = s.Show();
            Assert.Contains("linePrefab: START SAVING...\nlinePrefab: SAVED ON GALLERY\nlinePrefab: START SAVING...\nlinePrefab: SAVED ON WAPP\n"
                + "linePrefab: START SAVING...\nlinePrefab: SAVED ON INSTAGRAM\nlinePrefab: START SAVING...\nlinePrefab: SAVED ON FB MESSEGER\n", screen);
            // The gallery image name is MyHealthPhoto followed by one or two digits.
            Assert.Matches("device: gallery image MyHealthPhoto\\d{1,2}\n", screen);
            // Only the three apps receive a shared image, in order, while the gallery save is not
            // counted here.
            Assert.Equal(new[] { "WhatsApp", "Instagram", "Facebook Messenger" }, AGShare.SharedImages);
        }

        [Fact]
        public void WhatsAppNotInstalledSharesNothingAndLogsOnlyTheStart()
        {
            using var s = new Session("Android");
            s.Open("Login");
            // The flag is set after the scene opens and before the share command runs.
            AGShare.WhatsAppInstalled = false;
            s.Run("share WHATSAPP");
            var screen = s.Show();
            // Exactly one log line is expected, the start.
            Assert.Single(screen.Split('\n'), l => l.StartsWith("linePrefab:"));
            Assert.Contains("linePrefab: START SAVING...", screen);
            Assert.DoesNotContain("device: image shared", screen);
        }

        [Fact]
        public void TheLogPanelKeepsItsLinesAcrossScenesAndOnlyOnePanelIsKept()
        {
            using var s = new Session();
            s.Open("Login");
            // The line is written before the scene switch and must still be shown in
            // CreateAccount.
            ErrorPanel.WriteLine("linha um");
            s.Run("click CreateAccount", "wait 1");
            Assert.Equal("CreateAccount", Engine.sceneName);
            Assert.Contains("linePrefab: linha um", s.Show());

            s.Run("click BackToLogin", "wait 1");
            Assert.Equal("Login", Engine.sceneName);
            ErrorPanel.WriteLine("linha dois");
            // Returning to Login must not leave a second panel, and both lines stay in order.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<ErrorPanel>());
            Assert.Contains("linePrefab: linha um\nlinePrefab: linha dois\n", s.Show());
        }

        [Fact]
        public void OneMusicManagerKeepsPlayingAfterReturningToLogin()
        {
            using var s = new Session();
            s.Open("Login");
            s.Run("click CreateAccount", "wait 1");
            // The default music plays at volume 0.5.
            Assert.Contains("♪ musica (volume 0.5)", s.Show());
            s.Run("click BackToLogin", "wait 1");

            var music = Assert.Single(UnityEngine.Object.FindObjectsOfType<MusicManager>());
            Assert.True(music.GetComponent<AudioSource>().isPlaying);
            // After returning to Login, exactly one music line is shown.
            Assert.Single(s.Show().Split('\n'), l => l.StartsWith("♪"));
        }

        [Fact]
        public void SmartCrushStopsTheMusicAndPlaysSwapOnASwapAtTheSoundVolumeSetInOptions()
        {
            using var s = new Session();
            s.EnterHub();
            // Toggling the sound volume once in Options is expected to make the swap sound play at
            // volume 0.
            s.Run("click ChangeSection2", "wait 1", "click ToggleSfxVolume");
            // Presets game SMART_CRUSH at level 1 before opening foodCrush directly.
            PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(new LoadedGame((int)GameType.SMART_CRUSH, 1)));
            s.Open("foodCrush");
            // After 6 seconds no MusicManager remains and no sound is shown.
            s.Run("wait 6");
            Assert.Null(UnityEngine.Object.FindObjectOfType<MusicManager>());
            Assert.DoesNotContain("♪", s.Show());

            // A swipe right from cell 3,3 makes a swap and plays its sound.
            s.Run("swipe 3 3 right");
            Assert.Contains("♪ swap (volume 0)", s.Show());
        }

        [Fact]
        public void ASavedMusicVolumeOfZeroMutesTheMusic()
        {
            using var s = new Session();
            // Saves music volume 0 under the current account before Login opens, and Login's music
            // then plays at volume 0.
            PlayerPrefs.SetString("current-account", "ana@exemplo.com");
            var state = SystemState.LoadState();
            state.musicVolume = 0;
            state.SaveState();

            s.Open("Login");
            Assert.Contains("♪ musica (volume 0)", s.Show());
        }
    }
}
