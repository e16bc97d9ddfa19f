/*
 * Holds the logged-in player's profile, deserialized from the server's JSON, together with calls
 * that act on it. Token, isLoggedIn and Session are ignored by JSON, so code outside the payload
 * sets them. Public data is kept as raw JsonElements: reads deserialize on demand, and writes
 * update the local copy at once, then send a profile command through the session. LoadLeaderboard
 * sends its own request and raises LoadLeaderboardCompleted with either a LeaderBoard or an error
 * result. Dispose drops the event's subscribers and the session.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Assets.Scripts.DataHolders;
using NodeMessaging.Remote;
using UnityEngine;

namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// The player's profile as the game server sent it at login.
    /// </summary>
    public class NodeProfile : IDisposable
    {
        /// <summary>
        /// These are the five public-data keys that AcceptAllNotification sets to true.
        /// </summary>
        private static readonly string[] NotificationTypes =
        {
            "HasAcceptedDailyQuest",
            "HasAcceptedFriendRequest",
            "HasAcceptedNewsAndAnnouncement",
            "HasAcceptedOther",
            "HasAcceptedSeasonReset"
        };

        public string ProfileId { get; set; }
        public string Username { get; set; }
        public int Currency { get; set; }
        public int CraftCurrency { get; set; }
        public int Season { get; set; }
        public NodeSecuredData Secured { get; set; }
        public TrackingCounterData Counters { get; set; }
        public List<CharacterClassType> UnlockedClasses { get; set; }
        public bool HasFinishedTutorialOnce { get; set; }
        public bool IsCurrentQuestDayCompleted { get; set; }
        public Dictionary<string, JsonElement> PublicData { get; set; }

        [JsonIgnore]
        public string Token { get; set; }

        [JsonIgnore]
        public bool isLoggedIn { get; set; }

        [JsonIgnore]
        internal ProfileSession Session { get; set; }

        public event EventHandler<NodeProfileEventArgs> LoadLeaderboardCompleted;

        public static long TicksToSeconds(long ticks)
        {
            // Integer division truncates: 15,000,000 ticks (1.5 s) gives 1.
            return ticks / TimeSpan.TicksPerSecond;
        }

        /// <summary>
        /// A key the profile does not hold reads as the type's default.
        /// </summary>
        public T ReadPublicData<T>(string key)
        {
            JsonElement value;
            // A missing key returns the default, for example false for bool. Deserialize here uses
            // default options, not NodeConnection.Options.
            return PublicData.TryGetValue(key, out value) ? value.Deserialize<T>() : default(T);
        }

        public void WritePublicData<T>(string key, T value)
        {
            // The local copy changes before the server answers, so ReadPublicData sees the new
            // value even if the write is later rejected. This throws while Session is null, for
            // example after Dispose.
            PublicData[key] = JsonSerializer.SerializeToElement(value);
            Session.RequestProfileCommand(new WritePublicDataProfileCommand { Key = key, Value = value }, PublicDataWrittenHandler);
        }

        public void AcceptAllNotification()
        {
            foreach (string notificationType in NotificationTypes)
            {
                // Each key is a separate write with its own command, and nothing waits for an
                // earlier answer.
                WritePublicData(notificationType, true);
            }
        }

        public void LoadLeaderboard()
        {
            NodeConnection.Send("leaderboard", new LeaderboardRequestData(Token, ProfileId), answer =>
            {
                // On success the answer's entries array becomes a LeaderBoard; otherwise the error
                // code, message and exception are passed on.
                NodeProfileEventArgs args = answer.errorCode == 0
                    ? new LeaderBoard(answer.data.GetProperty("entries").Deserialize<List<LeaderboardEntry>>(NodeConnection.Options))
                    : new NodeProfileEventArgs(answer.errorCode, answer.errorMessage, answer.exception);
                // The event is raised only when something has subscribed; after Dispose nothing
                // has.
                if (LoadLeaderboardCompleted != null)
                {
                    LoadLeaderboardCompleted(this, args);
                }
            });
        }

        public void Dispose()
        {
            LoadLeaderboardCompleted = null;
            Session = null;
        }

        private void PublicDataWrittenHandler(object sender, NodeProfileEventArgs e)
        {
            // A rejected write is only logged, and the local value written earlier is kept.
            if (!e.success)
            {
                Debug.LogError(e.errorCode + ": " + e.errorMessage);
            }
        }
    }

    /// <summary>
    /// Per-class values the server keeps out of the player's reach, indexed by CharacterClassType.
    /// </summary>
    public class NodeSecuredData
    {
        public int[] level;
        public int[] xpInLevel;
        public int[] globalXp;
    }

    public class TrackingCounterData
    {
        public int TotalCoins { get; set; }
        public int TotalCraftCurrency { get; set; }
        public int PacksBought { get; set; }
        public long FirstConnectionTimeStamp { get; set; }
    }
}
