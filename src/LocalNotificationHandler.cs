using UnityEngine;
using System;

/// <summary>
/// MSDK sample Notification Local script.
/// This scripts calls the notification local interface of MSDK.
/// All methods can be called with the following syntax :
///     localNotificationHandler.<method>
/// </summary>
public class LocalNotificationHandler : MonoBehaviour
{
    // Accessor : check if current device can receive MSDK notifications
    // (i.e user has accepted server statement and has activated push notification on smartphone)
    public bool CanReceiveNotification
    {
        get
        {
            // True only when MSDK reports MSDK_TRUE; any other value counts as not registered.
            return (MSDK.Notification_IsRegisteredForPush() == MSDK.MSDK_TRUE);
        }
    }

    // Start notification registration process on iOS target.
    public void RegisterForNotification()
    {

    }

    /// <summary>
    /// Set a local notification.
    /// </summary>
    /// <param name="messageToShow">Message to show(Only for iOS7x).</param>
    /// <param name="seconds">Waiting time in seconds.</param>
    public void SetLocalNotification(string title, string messageToShow, uint seconds)
    {
        // Create.
        MSDK.msdk_LocalNotification lNotif = MSDK.Notification_CreateLocalNotification();
        // Edit.
        MSDK.Notification_SetTitle(lNotif, title);
        MSDK.Notification_SetBody(lNotif, messageToShow);
        // seconds is a delay counted from the moment of scheduling.
        MSDK.Notification_SetFireTime(lNotif, seconds);
        MSDK.Notification_SetIcon(lNotif, "notif_icon");
        // Schedule.
        MSDK.Notification_ScheduleLocal(lNotif);
        // Release.
        MSDK.Notification_ReleaseLocal(lNotif);

        // Appears only in MSDK debug mode at log level ALL, DEBUG or INFO.
        MsdkLogger.LogDebugMsg("Notification", "Local notification ["+messageToShow+"] scheduled in "+seconds.ToString()+" seconds.");
    }

    /// <summary>
    /// Get the list of the currently scheduled notifications.
    /// </summary>
    /// <returns>Array of the scheduled local notifications.</returns>
    public MSDK.msdk_LocalNotification[] GetScheduledNotifications()
    {
        return MSDK.Notification_GetScheculedLocal();
    }

    /// <summary>
    /// Cancel all scheduled project notifications.
    /// </summary>
    public int CancelAllLocalNotifications()
    {
        // The count is taken before cancelling and returned. 0 means no cancel call was made.
        int lNotifCount = GetScheduledNotifications().Length;
        if (lNotifCount > 0)
        {
            MSDK.Notification_CancelAllLocalNotifications();
            MsdkLogger.LogDebugMsg("Notification", "Cancelled " + lNotifCount + " scheduled local notification(s).");
            return lNotifCount;
        }
        else
        {
            MsdkLogger.LogDebugMsg("Notification", "No local notification scheduled.");
            return lNotifCount;
        }
    }
}
