/*
 * Schedules a daily reminder on first launch. It routes scheduling, cancelling and status calls to
 * the Android or iOS helper by platform.
 */
using UnityEngine;

public class NotificationAPI : MonoBehaviour
{
    const string TITLE = "Não se esqueça das missões diárias!";
    const string CONTENT = "Você está seguindo muito bem no aplicativo. Continue na rotina!";

    public void Start()
    {
        // The notifications flag makes this run once, until PlayerPrefs is cleared.
        if(PlayerPrefs.GetInt("notifications", 0) == 0)
        {
            Initialize();
            AskPermitions();
            PlayerPrefs.SetInt("notifications", 1);
        }
    }

    public static void Initialize()
    {
        // The first reminder is tomorrow at 09:00 local time; for example, any time on the 10th
        // gives the 11th at 09:00. On Android it then repeats every 86400000 ms, which is 24
        // hours.
        System.DateTime tomorrow = System.DateTime.Now.AddDays(1);
        if(Application.platform == RuntimePlatform.Android)
        {
            AndroidNotification.CreateChannel();
            AndroidNotification.NewLoopNotification(0, TITLE, CONTENT, new System.DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 9, 0, 0), 86400000L, "regularNotifications");
            // Android returns here; on platforms other than Android and iOS nothing is scheduled.
            return;
        }
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Passes only the hour and minute to iOS, so the repeating calendar trigger fires
            // every day.
            iOSNotification.NewLoopNotification(TITLE, CONTENT, new System.DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 9, 0, 0));
        }
    }

    public static void AskPermitions()
    {
        // Only iOS asks for permission here.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            iOSNotification.RequestPermition();
        }
    }

    public static void CancelAll()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            AndroidNotification.CancelAll();
            return;
        }
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            iOSNotification.CancelAll();
        }
    }

    public static string GetStatus()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            return AndroidNotification.GetStatus();
        }
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return iOSNotification.GetStatus();
        }
        // Platforms other than Android and iOS report this label.
        return "Nenhuma notificação marcada";
    }
}
