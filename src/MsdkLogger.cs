/*
 * Static logging wrapper that writes MSDK messages to the Unity console only while IsMsdkActive is
 * true and MsdkHandler runs in MSDK_DEBUG mode. Each method then filters by MsdkHandler's log
 * level: debug messages show at ALL, DEBUG or INFO, warnings at ALL or WARNING, errors at ALL or
 * ERROR, and exceptions only at ALL. Every message is prefixed with the bracketed
 * DefaultTag_Prefix and, when it is non-empty, the bracketed tag.
 */
using UnityEngine;

/// <summary>
/// MSDK logger used by many tutorial and sample scripts.
/// Logs are shown only in debug mode, depending on the log level.
/// </summary>
public class MsdkLogger
{
    /// <summary>
    /// Changing this alters the prefix of every message logged after the change.
    /// </summary>
    static public string DefaultTag_Prefix = "MSDK";
    /// <summary>
    /// Setting this to false silences all four methods whatever the mode and level.
    /// </summary>
    static public bool IsMsdkActive = true;

    static public void LogDebugMsg(string tag, string message)
    {
        if (IsMsdkActive && MsdkHandler.Instance.MsdkMode == MSDK.msdk_Mode.MSDK_DEBUG)
        {
            switch (MsdkHandler.Instance.MsdkLogLevel)
            {
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_ALL:
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_DEBUG:
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_INFO:
                    // Tag "Notification" with message "x" prints [MSDK][Notification]x, while an
                    // empty tag prints [MSDK]x; a null tag throws a NullReferenceException at
                    // tag.Length.
                    if (tag.Length > 0)
                    {
                        tag = "[" + tag + "]";
                    }
                    Debug.Log("[" + DefaultTag_Prefix + "]" + tag + message);
                    break;
                default:
                    break;
            }
        }
    }

    static public void LogWarning(string tag, string message)
    {
        if (IsMsdkActive && MsdkHandler.Instance.MsdkMode == MSDK.msdk_Mode.MSDK_DEBUG)
        {
            switch (MsdkHandler.Instance.MsdkLogLevel)
            {
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_ALL:
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_WARNING:
                    if (tag.Length > 0)
                    {
                        tag = "[" + tag + "]";
                    }
                    Debug.LogWarning("[" + DefaultTag_Prefix + "]" + tag + message);
                    break;
                default:
                    break;
            }
        }
    }

    static public void LogError(string tag, string message)
    {
        if (IsMsdkActive && MsdkHandler.Instance.MsdkMode == MSDK.msdk_Mode.MSDK_DEBUG)
        {
            switch (MsdkHandler.Instance.MsdkLogLevel)
            {
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_ALL:
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_ERROR:
                    if (tag.Length > 0)
                    {
                        tag = "[" + tag + "]";
                    }
                    Debug.LogError("[" + DefaultTag_Prefix + "]" + tag + message);
                    break;
                default:
                    break;
            }
        }
    }
    static public void LogException(string tag, string message)
    {
        if (IsMsdkActive && MsdkHandler.Instance.MsdkMode == MSDK.msdk_Mode.MSDK_DEBUG)
        {
            switch (MsdkHandler.Instance.MsdkLogLevel)
            {
                case MSDK.msdk_LogLevel.MSDK_LOGLVL_ALL:
                    if (tag.Length > 0)
                    {
                        tag = "[" + tag + "]";
                    }
                    // Exceptions are written through Debug.Log at normal severity, and only at
                    // MSDK_LOGLVL_ALL.
                    Debug.Log("[" + DefaultTag_Prefix + "]" + tag + message);
                    break;
                default:
                    break;
            }
        }
    }
}
