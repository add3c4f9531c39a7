// Stand-in for the Android Goodies plug-in (namespace DeadMosquito.AndroidGoodies): a phone kept in
// lists — notification channels, scheduled notifications, images saved to the gallery and images
// shared to apps. Notifications are enabled, channels supported, and every app installed unless a
// test says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeadMosquito.AndroidGoodies
{
    public enum ImageFormat
    {
        PNG,
        JPEG
    }

    public class NotificationChannel
    {
        public string Id { get; }
        public string Name { get; }
        public AGNotificationManager.Importance Importance { get; }

        public NotificationChannel(string id, string name, AGNotificationManager.Importance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public override string ToString() => "channel " + Id + " \"" + Name + "\" " + Importance;
    }

    public class Notification
    {
        public string ChannelId { get; private set; }
        public string Title { get; private set; }
        public string Text { get; private set; }
        public string SmallIcon { get; private set; }

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(string channelId) { notification.ChannelId = channelId; }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(string iconName)
            {
                notification.SmallIcon = iconName;
                return this;
            }

            public Notification Build() => (Notification)notification.MemberwiseClone();
        }
    }

    /// <summary>
    /// A notification waiting on the phone: one-off when IntervalMillis is 0.
    /// </summary>
    public class ScheduledNotification
    {
        public int Id;
        public string Tag;
        public Notification Notification;
        public DateTime Time;
        public long IntervalMillis;

        public override string ToString() =>
            "notification " + Id + " [" + Notification.ChannelId + "] \"" + Notification.Title + "\" \"" + Notification.Text + "\" at "
            + Time.ToString("yyyy-MM-dd HH:mm:ss") + (IntervalMillis > 0 ? " every " + IntervalMillis + " ms" : " once");
    }

    public static class AGNotificationManager
    {
        public enum Importance
        {
            Unspecified = -1000,
            None = 0,
            Min = 1,
            Low = 2,
            Default = 3,
            High = 4,
            Max = 5
        }

        public static readonly List<NotificationChannel> Channels = new List<NotificationChannel>();
        public static readonly List<ScheduledNotification> Notifications = new List<ScheduledNotification>();

        /// <summary>
        /// Fixed to true in this stub, whatever the phone's settings; the plug-in reports whether
        /// the user allows notifications and whether the Android version has channels.
        /// </summary>
        public static bool AreNotificationsEnabled => true;
        public static bool AreNotificationChannelsSupported => true;

        /// <summary>
        /// A channel with an id already created replaces it.
        /// </summary>
        public static void CreateNotificationChannel(NotificationChannel channel)
        {
            int i = Channels.FindIndex(c => c.Id == channel.Id);
            if (i >= 0) Channels[i] = channel;
            else Channels.Add(channel);
        }

        public static void Notify(int id, Notification notification, DateTime when) =>
            Schedule(new ScheduledNotification { Id = id, Notification = notification, Time = when });

        public static void NotifyRepeating(string tag, int id, Notification notification, long intervalMillis, DateTime startTime) =>
            Schedule(new ScheduledNotification { Id = id, Tag = tag, Notification = notification, Time = startTime, IntervalMillis = intervalMillis });

        public static void CancelAll() => Notifications.Clear();

        public static void Reset()
        {
            Channels.Clear();
            Notifications.Clear();
        }

        /// <summary>
        /// A notification with an id already scheduled replaces it.
        /// </summary>
        static void Schedule(ScheduledNotification scheduled)
        {
            int i = Notifications.FindIndex(n => n.Id == scheduled.Id);
            if (i >= 0) Notifications[i] = scheduled;
            else Notifications.Add(scheduled);
        }
    }

    public static class AGFileUtils
    {
        /// <summary>
        /// The titles of the images saved to the gallery, in order.
        /// </summary>
        public static readonly List<string> GalleryImages = new List<string>();

        /// <summary>
        /// Only the title is recorded here and no file is written, whereas the plug-in stores the
        /// image in the phone's gallery.
        /// </summary>
        public static void SaveImageToGallery(Texture2D texture2D, string title, string folder = null, ImageFormat imageFormat = ImageFormat.PNG)
        {
            GalleryImages.Add(title);
        }

        public static void Reset() => GalleryImages.Clear();
    }

    public static class AGShare
    {
        public static bool WhatsAppInstalled = true;
        public static bool InstagramInstalled = true;
        public static bool FacebookMessengerInstalled = true;

        /// <summary>
        /// The app each image was shared to, in order.
        /// </summary>
        public static readonly List<string> SharedImages = new List<string>();

        /// <summary>
        /// These three read the settable fields above instead of asking the phone whether the app
        /// is installed, as the plug-in does.
        /// </summary>
        public static bool IsWhatsAppInstalled() => WhatsAppInstalled;

        public static bool IsInstagramInstalled() => InstagramInstalled;

        public static bool IsFacebookMessengerInstalled() => FacebookMessengerInstalled;

        /// <summary>
        /// No image is sent by these three: each only records the app's name, where the plug-in
        /// opens that app to share the image.
        /// </summary>
        public static void SendWhatsAppImageMessage(Texture2D image) => SharedImages.Add("WhatsApp");

        public static void ShareInstagramPhoto(Texture2D photo) => SharedImages.Add("Instagram");

        public static void SendFacebookMessageImage(Texture2D image) => SharedImages.Add("Facebook Messenger");

        public static void Reset()
        {
            SharedImages.Clear();
            WhatsAppInstalled = true;
            InstagramInstalled = true;
            FacebookMessengerInstalled = true;
        }
    }
}
