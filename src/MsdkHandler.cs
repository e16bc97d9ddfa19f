/*
 * Lazily creates one GameObject that survives scene loads and carries this handler. Its Awake
 * registers the instance, adds a LocalNotificationHandler and starts the Flurry tracking manager.
 * Notification calls forward to that component, and Facebook posts call the SDK synchronously,
 * turning its result code into the success or failure callback. Flurry calls either forward
 * session callbacks or log events whose parameters are built by reflection from a tracking-data
 * object's public fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.NetworkClasses;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The game's way into the MSDK. Notification calls go to the LocalNotificationHandler, the rest
/// to the SDK. The SDK is ready as soon as the handler exists.
/// </summary>
public class MsdkHandler : MonoBehaviour
{
    /// <summary>
    /// Set only by Awake; the Instance getter never assigns it.
    /// </summary>
    private static MsdkHandler s_instance;

    public MSDK.msdk_Mode MsdkMode = MSDK.msdk_Mode.MSDK_DEBUG;
    public MSDK.msdk_LogLevel MsdkLogLevel = MSDK.msdk_LogLevel.MSDK_LOGLVL_INFO;

    private LocalNotificationHandler _localNotificationHandler;

    public static MsdkHandler Instance
    {
        get
        {
            // Awake sets the instance, so it is known before the SDK init calls back into it.
            if (s_instance == null)
            {
                // AddComponent runs Awake at once, so s_instance is set by the time this call
                // returns.
                new GameObject("MsdkHandler").AddComponent<MsdkHandler>();
            }
            return s_instance;
        }
    }

    public bool IsMsdkInitDone { get; private set; }

    void Awake()
    {
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        // The notification component sits on this same GameObject, so it lives exactly as long as
        // the handler.
        _localNotificationHandler = gameObject.AddComponent<LocalNotificationHandler>();
        // The flag is set before Flurry setup runs, with no wait on the SDK.
        IsMsdkInitDone = true;
        FlurryTrackingManager.InitFlurryTrackingManager();
    }

    #region Notifications

    public void RegisterForNotifications()
    {
        _localNotificationHandler.RegisterForNotification();
    }

    public void CreateLocalNotification(string title, string message, int seconds, int badgeNumber, int notificationId)
    {
        _localNotificationHandler.SetLocalNotification(title, message, (uint)seconds);
    }

    public void CancelAllLocalNotifications()
    {
        _localNotificationHandler.CancelAllLocalNotifications();
    }

    #endregion

    #region Facebook

    public void FacebookPostStoryToWall(string action, string objectType, string caption, string picture, string link, string description,
        Dictionary<string, List<string>> tags, bool explicitlyShared, Action<string> onFailure, Action onSuccess)
    {
        MSDK.msdk_Result result = MSDK.Facebook_PostStoryToWall(action, objectType, caption, picture, link, description, tags, explicitlyShared);
        AnswerPost(result, onFailure, onSuccess);
    }

    public void FacebookPostScreenshotToWall(Action<string> onFailure, Action onSuccess, UnityAction onScreenCaptureDone)
    {
        MSDK.msdk_Result result = MSDK.Facebook_PostScreenshotToWall();
        // This runs after the SDK call returns and before the success or failure callback,
        // whatever the result.
        onScreenCaptureDone();
        AnswerPost(result, onFailure, onSuccess);
    }

    private static void AnswerPost(MSDK.msdk_Result result, Action<string> onFailure, Action onSuccess)
    {
        // Any code other than MSDK_SUCCESS counts as a failure and is reported by its enum name.
        if (result == MSDK.msdk_Result.MSDK_SUCCESS)
            onSuccess();
        else
            onFailure(result.ToString());
    }

    #endregion

    #region Flurry

    public void FlurryOnSessionEnd(Action callback)
    {
        MSDK.Analytics_FlurryOnSessionEnd(callback);
    }

    public void FlurryOnSessionResume(Action callback)
    {
        MSDK.Analytics_FlurryOnSessionResume(callback);
    }

    public void FlurrySendStartSessionEvent(StartSessionTrackingData data)
    {
        // The event names are fixed strings; ToParameters builds the parameters from the data
        // object.
        MSDK.Analytics_FlurryLogEvent("START_SESSION", ToParameters(data));
    }

    public void FlurrySendEndSessionEvent(EndSessionTrackingData data)
    {
        MSDK.Analytics_FlurryLogEvent("END_SESSION", ToParameters(data));
    }

    public void FlurrySendIAPEvent(IAPTrackingData data)
    {
        MSDK.Analytics_FlurryLogEvent("IAP_COMPLETED", ToParameters(data));
    }

    /// <summary>
    /// One event parameter per field of the tracking data.
    /// </summary>
    private static Dictionary<string, string> ToParameters(object data)
    {
        // Only public instance fields are read, named as declared and not as properties, e.g.
        // Session_nb = 4 gives "Session_nb" → "4". Values are formatted with the invariant culture
        // so numbers don't change with the device's locale, and a null field becomes an empty
        // string.
        return data.GetType().GetFields().ToDictionary(field => field.Name, field => Convert.ToString(field.GetValue(data), CultureInfo.InvariantCulture));
    }

    #endregion
}
