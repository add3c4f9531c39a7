// Stand-in for the iOS native plug-in (namespaces SA.iOS.UserNotifications, SA.iOS.Foundation,
// SA.Foundation.Templates): authorization is granted at once and notification requests are kept as
// pending, in lists that can be printed.
using System;
using System.Collections.Generic;
using SA.Foundation.Templates;
using SA.iOS.Foundation;

namespace SA.Foundation.Templates
{
    public class SA_Error
    {
        public int Code { get; }
        public string Message { get; }

        public SA_Error(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }

    public class SA_Result
    {
        public SA_Error Error { get; }
        public bool IsSucceeded => Error == null;
        public bool IsFailed => Error != null;

        public SA_Result() { }

        public SA_Result(SA_Error error) { Error = error; }
    }
}

namespace SA.iOS.Foundation
{
    public class ISN_NSDateComponents
    {
        public int Day { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }

        public override string ToString() => (Day > 0 ? "day " + Day + " " : "") + Hour.ToString("00") + ":" + Minute.ToString("00");
    }
}

namespace SA.iOS.UserNotifications
{
    [Flags]
    public enum ISN_UNAuthorizationOptions
    {
        Badge = 1 << 0,
        Sound = 1 << 1,
        Alert = 1 << 2
    }

    public class ISN_UNNotificationContent
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    public class ISN_UNNotificationTrigger
    {
        public bool Repeats { get; protected set; }
    }

    public class ISN_UNCalendarNotificationTrigger : ISN_UNNotificationTrigger
    {
        public ISN_NSDateComponents DateComponents { get; }

        public ISN_UNCalendarNotificationTrigger(ISN_NSDateComponents dateComponents, bool repeats)
        {
            DateComponents = dateComponents;
            Repeats = repeats;
        }

        public override string ToString() => "at " + DateComponents + (Repeats ? ", repeating" : ", once");
    }

    public class ISN_UNNotificationRequest
    {
        public string Identifier { get; }
        public ISN_UNNotificationContent Content { get; }
        public ISN_UNNotificationTrigger Trigger { get; }

        public ISN_UNNotificationRequest(string identifier, ISN_UNNotificationContent content, ISN_UNNotificationTrigger trigger)
        {
            Identifier = identifier;
            Content = content;
            Trigger = trigger;
        }

        public override string ToString() => "request " + Identifier + " \"" + Content.Title + "\" \"" + Content.Body + "\" " + Trigger;
    }

    public static class ISN_UNUserNotificationCenter
    {
        public static bool AuthorizationRequested;
        public static bool AuthorizationGranted;
        public static ISN_UNAuthorizationOptions AuthorizationOptions;

        public static readonly List<ISN_UNNotificationRequest> PendingRequests = new List<ISN_UNNotificationRequest>();

        public static void RequestAuthorization(ISN_UNAuthorizationOptions options, Action<SA_Result> callback)
        {
            AuthorizationRequested = true;
            AuthorizationGranted = true;
            AuthorizationOptions = options;
            callback?.Invoke(new SA_Result());
        }

        /// <summary>
        /// A request with an identifier already pending replaces it.
        /// </summary>
        public static void AddNotificationRequest(ISN_UNNotificationRequest request, Action<SA_Result> callback)
        {
            int i = PendingRequests.FindIndex(r => r.Identifier == request.Identifier);
            if (i >= 0) PendingRequests[i] = request;
            else PendingRequests.Add(request);
            callback?.Invoke(new SA_Result());
        }

        public static void RemoveAllPendingNotificationRequests() => PendingRequests.Clear();

        public static void Reset()
        {
            PendingRequests.Clear();
            AuthorizationRequested = false;
            AuthorizationGranted = false;
            AuthorizationOptions = 0;
        }
    }
}
