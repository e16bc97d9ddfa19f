/*
 * Keeps the client side of a game-server session. Open sends a login with the device id, then
 * stores the returned profile and token and records the login time. RequestProfileCommand posts
 * each command with that token and decodes the answer into the command's OutputType. Both answers
 * pass through ToEventArgs before the caller's handler runs; it turns an unreachable-server answer
 * into a logged-out profile and a ProfileDisconnected event. The profile-backed properties need a
 * successful Open first, because Profile is null until then.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Assets.Scripts.DataHolders;
using NodeMessaging.Remote;
using UnityEngine;

namespace Assets.Scripts.NetworkClasses
{
    /// <summary>
    /// The player's session on the game server: login, profile commands and what the client keeps
    /// about the session. A request that cannot reach the server disconnects the profile.
    /// </summary>
    public class ProfileSession
    {
        /// <summary>
        /// Until a login succeeds this holds DateTime's default value, so TimeInGame counts from
        /// that default instead of from a login.
        /// </summary>
        private DateTime _openedAt;

        public NodeProfile Profile { get; private set; }

        public event Action<NodeProfile> ProfileReady;
        public event Action ProfileDisconnected;
        public event Action<InitPrimaryTradeProfileCommand> PrimaryTradeStarted;
        public event Action PrimaryTradeCompleted;

        public PurchaseData PendingPurchase { get; set; }
        public PurchaseDataList OrphanedPurchases { get; private set; } = new PurchaseDataList();

        /// <summary>
        /// Kept only on the client; TrackingCounters reads SocialTotNbOfShares into its
        /// social-features event.
        /// </summary>
        public int SocialTotNbOfShares { get; set; }
        public int FlurrySessionNb { get; set; }
        public float FlurryMoneySpent { get; set; }
        public long FlurryPlayerLastConnection { get; set; }
        public int FlurryPrimaryStoreVisits { get; set; }

        /// <summary>
        /// Seconds since the login.
        /// </summary>
        public long TimeInGame
        {
            // The cast drops the fraction: a login at 10:00:00 read at 10:02:30.9 gives 150.
            get { return (long)(DateTime.UtcNow - _openedAt).TotalSeconds; }
        }

        public bool HasFinishedTutorialOnce
        {
            get { return Profile.HasFinishedTutorialOnce; }
        }

        public string Username
        {
            get { return Profile.Username; }
        }

        public int Season
        {
            get { return Profile.Season; }
        }

        public bool IsCharacterClassUnlocked(CharacterClassType characterClass)
        {
            // A winning tutorial report replaces UnlockedClasses as a whole (see
            // RequestProfileCommand), so this answers from the latest report.
            return Profile.UnlockedClasses.Contains(characterClass);
        }

        /// <summary>
        /// Logs in; on success the profile is set and ProfileReady raised before the handler runs.
        /// </summary>
        public void Open(ELoginType loginType, EventHandler<NodeProfileEventArgs> handler)
        {
            // The request is serialized with NodeConnection.Options, so its names go out in
            // camelCase and loginType goes out as the enum's name through the string converter.
            NodeConnection.Send("login", new { loginType, deviceId = SystemInfo.deviceUniqueIdentifier }, answer =>
            {
                if (answer.errorCode == 0)
                {
                    // Profile and token are two separate properties of data; the token is kept on
                    // the profile because every later command must send it.
                    Profile = answer.data.GetProperty("profile").Deserialize<NodeProfile>(NodeConnection.Options);
                    Profile.Token = answer.data.GetProperty("token").GetString();
                    Profile.Session = this;
                    Profile.isLoggedIn = true;
                    _openedAt = DateTime.UtcNow;
                    // On a failed login this block is skipped, so Profile keeps its earlier value,
                    // which is null before any success.
                    if (ProfileReady != null)
                    {
                        ProfileReady(Profile);
                    }
                }
                // The handler runs on success and failure alike; ToEventArgs may first mark the
                // profile disconnected.
                handler(this, ToEventArgs(answer, null));
            });
        }

        /// <summary>
        /// Starting a primary trade raises PrimaryTradeStarted, and a trade executed by the server
        /// raises PrimaryTradeCompleted before the handler runs.
        /// </summary>
        public void RequestProfileCommand(ProfileCommand command, EventHandler<NodeProfileEventArgs> handler)
        {
            // The event fires when the command is sent, before any answer, so listeners learn of a
            // trade that the server may still refuse.
            var tradeStarted = command as InitPrimaryTradeProfileCommand;
            if (tradeStarted != null && PrimaryTradeStarted != null)
            {
                PrimaryTradeStarted(tradeStarted);
            }

            // Casting the command to object makes the serializer write the runtime subclass's
            // properties, such as ProductId, instead of only the base class, whose two properties
            // are JsonIgnore'd. Name sends the class name without its suffix, e.g.
            // InitPrimaryTradeProfileCommand goes out as InitPrimaryTrade.
            var request = new { token = Profile.Token, command = command.Name, data = (object)command };
            NodeConnection.Send("profile/command", request, answer =>
            {
                // The handler always receives an output object; its data stays null on failure and
                // for commands with no OutputType.
                var output = new ProfileTaskOutput();
                if (answer.errorCode == 0 && command.OutputType != null)
                {
                    output.data = answer.data.Deserialize(command.OutputType, NodeConnection.Options);
                }
                // A pending purchase waits for the trade the server opened for its product.
                if (output.data is PrimaryTradeInitOutput && PendingPurchase != null && PendingPurchase.productId == tradeStarted.ProductId)
                {
                    // Only an InitPrimaryTrade command decodes to PrimaryTradeInitOutput, so
                    // tradeStarted is set whenever this runs. A pending purchase for a different
                    // product keeps its old number.
                    PendingPurchase.purchaseNumber = ((PrimaryTradeInitOutput)output.data).PurchaseNumber;
                }
                // A reported tutorial mission changes the levels and the unlocked classes.
                var reported = output.data as NodeProfile;
                if (reported != null)
                {
                    // Only these two fields are copied from the report; the token, the session
                    // link and every other field keep their login values.
                    Profile.Secured = reported.Secured;
                    Profile.UnlockedClasses = reported.UnlockedClasses;
                }
                // Completion needs both a success code and an Exec command; a refused execution
                // reaches only the handler.
                if (answer.errorCode == 0 && command is ExecPrimaryTradeProfileCommand && PrimaryTradeCompleted != null)
                {
                    PrimaryTradeCompleted();
                }
                handler(this, ToEventArgs(answer, output));
            });
        }

        private ProfileTaskCompleteEventArgs ToEventArgs(NodeAnswer answer, ProfileTaskOutput output)
        {
            // Only CONNECTION_DOWN disconnects. NodeConnection gives this code when the request
            // fails or its answer can't be parsed; the server's own error codes pass through
            // unchanged.
            if (answer.errorCode == (int)NOSEC.CONNECTION_DOWN)
            {
                Debug.LogError("Game server unreachable: " + answer.errorMessage);
                // Profile is still null if the very first login could not reach the server.
                if (Profile != null)
                {
                    Profile.isLoggedIn = false;
                }
                if (ProfileDisconnected != null)
                {
                    ProfileDisconnected();
                }
            }
            return new ProfileTaskCompleteEventArgs(answer.errorCode, answer.errorMessage, answer.exception, output);
        }
    }

    public class PurchaseData
    {
        public string productId;
        public string purchaseNumber;
        public string transactionId;

        public PurchaseData(string productId, string purchaseNumber, string transactionId)
        {
            this.productId = productId;
            this.purchaseNumber = purchaseNumber;
            this.transactionId = transactionId;
        }

        /// <summary>
        /// Only productId decides this: a purchase with a number but no product id counts as empty.
        /// </summary>
        public bool isEmpty
        {
            get { return string.IsNullOrEmpty(productId); }
        }
    }

    public class PurchaseDataList
    {
        public List<PurchaseData> content = new List<PurchaseData>();
    }
}
