using System.Collections.Generic;
using System.Linq;
using DeadMosquito.AndroidGoodies;
using SA.iOS.UserNotifications;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// What the phone stand-in holds, a line each, for show.
    /// </summary>
    public static class Device
    {
        public static IEnumerable<string> Lines()
        {
            foreach (var channel in AGNotificationManager.Channels) yield return channel.ToString();
            foreach (var notification in AGNotificationManager.Notifications) yield return notification.ToString();
            if (ISN_UNUserNotificationCenter.AuthorizationGranted) yield return "ios authorization granted (" + ISN_UNUserNotificationCenter.AuthorizationOptions + ")";
            foreach (var request in ISN_UNUserNotificationCenter.PendingRequests) yield return "ios " + request;
            foreach (var title in AGFileUtils.GalleryImages) yield return "gallery image " + title;
            foreach (var app in AGShare.SharedImages) yield return "image shared to " + app;
            foreach (var url in Application.openedURLs) yield return "opened " + url;
        }
    }
}
