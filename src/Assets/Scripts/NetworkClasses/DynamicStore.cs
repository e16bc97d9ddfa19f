/*
 * Holds the online-service registry and the store's primary trades. LoginStep registers a
 * DynamicStore under DS once login succeeds. Its constructor at once sends a store/primarytrades
 * request with the profile token, and the answer callback fills PrimaryTrades. Lookups by product
 * id return null until that answer arrives, and keep doing so if it failed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using NodeMessaging.Remote;
using UnityEngine;

namespace Assets.Scripts.NetworkClasses
{
    public enum OnlineServiceKey
    {
        DS
    }

    /// <summary>
    /// Online services the running program registers once the profile is ready.
    /// </summary>
    public static class OnlineServiceLocator
    {
        /// <summary>
        /// Holds one service per key; registering the same key again replaces the earlier service.
        /// </summary>
        private static readonly Dictionary<OnlineServiceKey, object> _services = new Dictionary<OnlineServiceKey, object>();

        public static void RegisterOnlineService(OnlineServiceKey key, object service)
        {
            _services[key] = service;
        }

        public static object GetOnlineService(OnlineServiceKey key)
        {
            object service;
            // TryGetValue leaves service null on a missing key, so an unregistered key returns
            // null instead of throwing.
            _services.TryGetValue(key, out service);
            return service;
        }
    }

    /// <summary>
    /// The primary trades (store products and what they give) the game server sells to the
    /// profile. PrimaryTrades stays null until the server has answered.
    /// </summary>
    public class DynamicStore
    {
        public DynamicStore(NodeProfile profile)
        {
            NodeConnection.Send("store/primarytrades", new { token = profile.Token }, answer =>
            {
                // Error code 0 means success. On any other code the error is only logged and
                // PrimaryTrades stays null.
                if (answer.errorCode == 0)
                    PrimaryTrades = answer.data.Deserialize<List<DynamicStorePrimaryTrade>>(NodeConnection.Options);
                else
                    Debug.LogError("Cannot load the primary trades: " + answer.errorMessage);
            });
        }

        public List<DynamicStorePrimaryTrade> PrimaryTrades { get; private set; }

        public DynamicStorePrimaryTrade GetPrimaryTradeByProductId(string productId)
        {
            // Returns the first trade whose product_id equals the given id, or null when none
            // does.
            return PrimaryTrades == null ? null : PrimaryTrades.FirstOrDefault(trade => trade.source.product_id == productId);
        }
    }

    public class DynamicStorePrimaryTrade
    {
        public DynamicStoreTradeSource source;
        public DynamicStoreTradeResult result;
    }

    public class DynamicStoreTradeSource
    {
        public string product_id;
    }

    public class DynamicStoreTradeResult
    {
        public List<DynamicStoreItem> items;
    }

    public class DynamicStoreItem
    {
        /// <summary>
        /// The amount is kept as the string the server sent.
        /// </summary>
        public string amount;
    }
}
