/*
 * Wraps the iOS user notifications plugin to ask for alert and sound permission, schedule a
 * repeating reminder and clear pending ones. The plugin's results only go to the log.
 */
using SA.iOS.UserNotifications;
using SA.Foundation.Templates;
using SA.iOS.Foundation;
using System;
using UnityEngine;

public static class iOSNotification
{
    public static void RequestPermition()
    {
        const ISN_UNAuthorizationOptions AO = ISN_UNAuthorizationOptions.Sound | ISN_UNAuthorizationOptions.Alert;
        ISN_UNUserNotificationCenter.RequestAuthorization(AO, (result) => {
            Debug.Log("RequestAuthorization: " + result.IsSucceeded);
        });
    }
    public static void NewLoopNotification(string title, string body, System.DateTime initialDay)
    {
        ISN_UNNotificationContent content = new ISN_UNNotificationContent ();
        content.Title = title;
        content.Body  = body;


        ISN_UNCalendarNotificationTrigger trigger =  new ISN_UNCalendarNotificationTrigger(
            new ISN_NSDateComponents() { Hour = initialDay.Hour, Minute = initialDay.Minute }, true
        );

        // Because the identifier is fixed, a new request replaces an earlier pending one with the
        // same id.
        var  request = new ISN_UNNotificationRequest("MorningAlarm", content, trigger);
        ISN_UNUserNotificationCenter.AddNotificationRequest(request, (result) => {

            if(result.IsSucceeded) {
                Debug.Log("Notification Request Added. ");
            } else {
                Debug.Log("Error: " + result.Error.Message);
            }
        });
    }

    public static string GetStatus()
    {
        // Returns a fixed label whether or not anything is scheduled.
        return "Notificações Marcadas";
    }

    public static void CancelAll()
    {
        // Removes pending requests only; notifications already delivered stay.
        ISN_UNUserNotificationCenter.RemoveAllPendingNotificationRequests();
    }
}
