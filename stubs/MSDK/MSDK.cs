// Stand-in for the mobile SDK (MSDK), the device and store layer: local notifications kept in a
// list, the store's catalogue (read from catalogue.json) with user items and purchases, Facebook
// posting and analytics recorded in lists. It is a billing stand-in: a purchase answers unpaid
// unless a test's own call to Store_TestPayPurchases says otherwise.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class MSDK
{
    public const int MSDK_TRUE = 1;
    public const int MSDK_FALSE = 0;

    public enum msdk_Mode
    {
        MSDK_RELEASE,
        MSDK_DEBUG
    }

    public enum msdk_LogLevel
    {
        MSDK_LOGLVL_ALL,
        MSDK_LOGLVL_DEBUG,
        MSDK_LOGLVL_INFO,
        MSDK_LOGLVL_WARNING,
        MSDK_LOGLVL_ERROR,
        MSDK_LOGLVL_NONE
    }

    public enum msdk_Result
    {
        MSDK_SUCCESS,
        MSDK_FAILURE,
        IAP_ALREADY_INITIALIZED,
        FACEBOOK_SHARING_NO_APP,
        FACEBOOK_SHARING_FAILED
    }

    public enum msdk_Status
    {
        STATUS_INIT_NOT_STARTED,
        STATUS_INIT_IN_PROGRESS,
        STATUS_INIT_COMPLETE,
        STATUS_BUYITEM_NOT_STARTED,
        STATUS_BUYITEM_IN_PROGRESS,
        STATUS_BUYITEM_COMPLETE
    }

    public enum msdk_TransactionStatus
    {
        TRS_Success,
        TRS_Failed,
        TRS_Cancelled,
        TRS_Error
    }

    public enum msdk_ProductType
    {
        IAPPT_Consumable,
        IAPPT_NonConsumable
    }

    public enum msdk_ProductStatus
    {
        IAPPS_Available,
        IAPPS_Unavailable,
        IAPPS_Purchased
    }

    public enum MSDK_FACEBOOK_EVENT
    {
        EVT_Purchased
    }

    public enum MSDK_FACEBOOK_PARAM
    {
        PARAM_Success,
        PARAM_Currency
    }

    public class msdk_LocalNotification
    {
        public string Title;
        public string Body;
        public uint FireTime;
        public string Icon;
        public DateTime ScheduledAt;
    }

    public struct msdk_IAPProduct
    {
        public string m_productIdentifier;
        public msdk_ProductType m_productType;
        public msdk_ProductStatus m_productStatus;
        public string m_ubiTransactionId;
        public float m_price;
        public string m_localCurrency;
        public string m_localizedTitle;
        public string m_localizedPrice;
    }

    public struct msdk_StoreItem
    {
        public uint itemId;
        public uint amount;
    }

    public class msdk_PrimaryStoreItem
    {
        public msdk_IAPProduct storePack;
        public msdk_StoreItem[] gettings;
        public int priority;
    }

    public struct msdk_PrimaryPurchaseResult
    {
        public msdk_TransactionStatus transactionStatus;
        public msdk_PrimaryStoreItem item;
    }

    /// <summary>
    /// A story or screenshot posted to the player's Facebook wall.
    /// </summary>
    public class FacebookStory
    {
        public string Action;
        public string ObjectType;
        public string Caption;
        public string Picture;
        public string Link;
        public string Description;
        public bool IsScreenshot;
    }

    public class AnalyticsEvent
    {
        public string Name;
        public Dictionary<string, string> Parameters;
    }

    private static readonly List<msdk_LocalNotification> _scheduledNotifications = new List<msdk_LocalNotification>();
    private static msdk_Status _initStatus = msdk_Status.STATUS_INIT_NOT_STARTED;
    private static msdk_Result _initResult;
    private static List<msdk_PrimaryStoreItem> _catalogue = new List<msdk_PrimaryStoreItem>();
    private static readonly Dictionary<string, msdk_PrimaryPurchaseResult> _purchases = new Dictionary<string, msdk_PrimaryPurchaseResult>();
    private static readonly List<msdk_IAPProduct> _unfinishedTransactions = new List<msdk_IAPProduct>();
    private static readonly List<msdk_StoreItem> _userItems = new List<msdk_StoreItem>();
    private static bool _payPurchases;
    private static msdk_Result _facebookResult = msdk_Result.MSDK_SUCCESS;
    private static readonly Dictionary<string, string> _pendingFbParams = new Dictionary<string, string>();
    private static Action _sessionEndCallback;
    private static Action _sessionResumeCallback;

    public static readonly List<FacebookStory> FacebookStories = new List<FacebookStory>();
    public static readonly List<AnalyticsEvent> AnalyticsEvents = new List<AnalyticsEvent>();

    static MSDK()
    {
        Engine.ApplicationPaused += paused =>
        {
            Action callback = paused ? _sessionEndCallback : _sessionResumeCallback;
            if (callback != null)
                callback();
        };
    }

    #region Device

    public static string DeviceCountryCode()
    {
        return RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }

    #endregion

    #region Local notifications

    /// <summary>
    /// There is no push service here, so the device never registers.
    /// </summary>
    public static int Notification_IsRegisteredForPush()
    {
        return MSDK_FALSE;
    }

    public static msdk_LocalNotification Notification_CreateLocalNotification()
    {
        return new msdk_LocalNotification();
    }

    public static void Notification_SetTitle(msdk_LocalNotification notification, string title)
    {
        notification.Title = title;
    }

    public static void Notification_SetBody(msdk_LocalNotification notification, string body)
    {
        notification.Body = body;
    }

    public static void Notification_SetFireTime(msdk_LocalNotification notification, uint seconds)
    {
        notification.FireTime = seconds;
    }

    public static void Notification_SetIcon(msdk_LocalNotification notification, string icon)
    {
        notification.Icon = icon;
    }

    /// <summary>
    /// The system keeps its own copy, so later edits to the notification do not reach it.
    /// </summary>
    public static void Notification_ScheduleLocal(msdk_LocalNotification notification)
    {
        _scheduledNotifications.Add(new msdk_LocalNotification
        {
            Title = notification.Title,
            Body = notification.Body,
            FireTime = notification.FireTime,
            Icon = notification.Icon,
            ScheduledAt = DateTime.Now
        });
    }

    public static void Notification_ReleaseLocal(msdk_LocalNotification notification)
    {
    }

    public static msdk_LocalNotification[] Notification_GetScheculedLocal()
    {
        return _scheduledNotifications.ToArray();
    }

    public static void Notification_CancelAllLocalNotifications()
    {
        _scheduledNotifications.Clear();
    }

    #endregion

    #region Store

    public static void IAPProduct_Init(msdk_IAPProduct product)
    {
    }

    /// <summary>
    /// Initialisation finishes before this returns, so Store_StatusInit never reports
    /// STATUS_INIT_IN_PROGRESS here, whereas a query to a mobile app store answers only later.
    /// </summary>
    public static void Store_CallInit()
    {
        if (_initStatus == msdk_Status.STATUS_INIT_COMPLETE)
        {
            _initResult = msdk_Result.IAP_ALREADY_INITIALIZED;
            return;
        }
        string path = Path.Combine(AppContext.BaseDirectory, "stubs", "catalogue.json");
        var products = JsonSerializer.Deserialize<List<CatalogueProduct>>(File.ReadAllText(path), CatalogueProduct.Options);
        _catalogue = products.Select(p => new msdk_PrimaryStoreItem
        {
            storePack = new msdk_IAPProduct
            {
                m_productIdentifier = p.ProductId,
                m_productType = msdk_ProductType.IAPPT_Consumable,
                m_productStatus = p.Available ? msdk_ProductStatus.IAPPS_Available : msdk_ProductStatus.IAPPS_Unavailable,
                m_price = p.Price,
                m_localCurrency = p.Currency,
                m_localizedTitle = p.Title,
                m_localizedPrice = p.Price.ToString(CultureInfo.InvariantCulture) + p.CurrencySymbol
            },
            gettings = new[] { new msdk_StoreItem { itemId = p.ItemId, amount = p.Amount } },
            priority = p.Priority
        }).ToList();
        _initStatus = msdk_Status.STATUS_INIT_COMPLETE;
        _initResult = msdk_Result.MSDK_SUCCESS;
    }

    public static msdk_Status Store_StatusInit()
    {
        return _initStatus;
    }

    public static msdk_Result Store_ResultInit()
    {
        return _initResult;
    }

    public static msdk_PrimaryStoreItem[] Store_PrimaryStore()
    {
        return _catalogue.ToArray();
    }

    public static msdk_StoreItem[] Store_UserItems()
    {
        return _userItems.GroupBy(i => i.itemId)
            .Select(g => new msdk_StoreItem { itemId = g.Key, amount = (uint)g.Sum(i => i.amount) })
            .ToArray();
    }

    /// <summary>
    /// For tests only: makes the stand-in store take the player's money (true) or not (false).
    /// </summary>
    public static void Store_TestPayPurchases(bool pay)
    {
        _payPurchases = pay;
    }

    /// <summary>
    /// Unpaid, the purchase fails; paid, it gets a transaction id and stays unfinished until
    /// released, so it is offered again as a resumed transaction.
    /// </summary>
    public static void Store_CallBuyPrimaryItem(msdk_PrimaryStoreItem item)
    {
        var product = item.storePack;
        var result = new msdk_PrimaryPurchaseResult { transactionStatus = msdk_TransactionStatus.TRS_Failed, item = item };
        if (_payPurchases && product.m_productStatus == msdk_ProductStatus.IAPPS_Available)
        {
            product.m_productStatus = msdk_ProductStatus.IAPPS_Purchased;
            product.m_ubiTransactionId = Guid.NewGuid().ToString("N");
            result = new msdk_PrimaryPurchaseResult
            {
                transactionStatus = msdk_TransactionStatus.TRS_Success,
                item = new msdk_PrimaryStoreItem { storePack = product, gettings = item.gettings, priority = item.priority }
            };
            _unfinishedTransactions.Add(product);
            _userItems.AddRange(item.gettings);
        }
        // The result is stored before this returns and no store prompt is shown, so
        // Store_StatusBuyPrimaryItem goes straight from not started to complete, whereas a
        // purchase through a mobile app store finishes only after the player answers the store's
        // prompt.
        _purchases[product.m_productIdentifier] = result;
    }

    public static msdk_Status Store_StatusBuyPrimaryItem(msdk_PrimaryStoreItem item)
    {
        return _purchases.ContainsKey(item.storePack.m_productIdentifier)
            ? msdk_Status.STATUS_BUYITEM_COMPLETE
            : msdk_Status.STATUS_BUYITEM_NOT_STARTED;
    }

    public static msdk_PrimaryPurchaseResult Store_ResultBuyPrimaryItem(msdk_PrimaryStoreItem item)
    {
        return _purchases[item.storePack.m_productIdentifier];
    }

    public static void Store_ReleaseBuyPrimaryItem(msdk_PrimaryStoreItem item)
    {
        msdk_PrimaryPurchaseResult result;
        if (_purchases.TryGetValue(item.storePack.m_productIdentifier, out result))
        {
            Store_ClearResumedTransaction(result.item.storePack.m_ubiTransactionId);
            _purchases.Remove(item.storePack.m_productIdentifier);
        }
    }

    public static msdk_IAPProduct[] Store_ResumedTransactions()
    {
        return _unfinishedTransactions.ToArray();
    }

    public static void Store_ClearResumedTransaction(string transactionId)
    {
        _unfinishedTransactions.RemoveAll(t => t.m_ubiTransactionId == transactionId);
    }

    public static void Store_ReleaseResumedTransactions()
    {
    }

    private class CatalogueProduct
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public string ProductId { get; set; }
        public string Title { get; set; }
        public float Price { get; set; }
        public string Currency { get; set; }
        public string CurrencySymbol { get; set; }
        public int Priority { get; set; }
        public bool Available { get; set; }
        public uint ItemId { get; set; }
        public uint Amount { get; set; }
    }

    #endregion

    #region Facebook

    /// <summary>
    /// For tests only: the answer the next posts get.
    /// </summary>
    public static void Facebook_TestSetResult(msdk_Result result)
    {
        _facebookResult = result;
    }

    public static msdk_Result Facebook_PostStoryToWall(string action, string objectType, string caption, string picture, string link, string description, Dictionary<string, List<string>> tags, bool explicitlyShared)
    {
        if (_facebookResult == msdk_Result.MSDK_SUCCESS)
            FacebookStories.Add(new FacebookStory { Action = action, ObjectType = objectType, Caption = caption, Picture = picture, Link = link, Description = description });
        return _facebookResult;
    }

    public static msdk_Result Facebook_PostScreenshotToWall()
    {
        if (_facebookResult == msdk_Result.MSDK_SUCCESS)
            FacebookStories.Add(new FacebookStory { IsScreenshot = true });
        return _facebookResult;
    }

    #endregion

    #region Analytics

    public static void Analytics_FlurryOnSessionEnd(Action callback)
    {
        _sessionEndCallback = callback;
    }

    public static void Analytics_FlurryOnSessionResume(Action callback)
    {
        _sessionResumeCallback = callback;
    }

    public static void Analytics_FlurryLogEvent(string name, Dictionary<string, string> parameters)
    {
        AnalyticsEvents.Add(new AnalyticsEvent { Name = name, Parameters = parameters });
    }

    public static void Analytics_AddParamFbInt(MSDK_FACEBOOK_EVENT facebookEvent, MSDK_FACEBOOK_PARAM param, short value)
    {
        _pendingFbParams[param.ToString()] = value.ToString(CultureInfo.InvariantCulture);
    }

    public static void Analytics_AddParamFbString(MSDK_FACEBOOK_EVENT facebookEvent, MSDK_FACEBOOK_PARAM param, string value)
    {
        _pendingFbParams[param.ToString()] = value;
    }

    public static void Analytics_TrackFbEvent(MSDK_FACEBOOK_EVENT facebookEvent)
    {
        Analytics_FlurryLogEvent("Facebook_" + facebookEvent, new Dictionary<string, string>(_pendingFbParams));
        _pendingFbParams.Clear();
    }

    #endregion
}
