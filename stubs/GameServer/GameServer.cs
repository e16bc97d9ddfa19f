// Stand-in for the game server (metadata, guest login, profile commands, leaderboard, store trades):
// a small HTTP service at the address of the game's settings, which the host hands it with the
// build version and region it accepts. Every answer is {"errorCode", "errorMessage", "data"}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class GameServer : IDisposable
    {
        private const int NOT_AUTHORIZED = 33554437;
        private const int INVALID_PARAM = 33554436;
        private const int BAD_JSON_COMMAND = 33554450;
        private const int INVALID_REGION = 33554561;
        private const int UNKNOWN_VERSION = 33554562;
        private const int UNKNOWN_TRADE = 16785426;
        private const int INVALID_REWARD_CLAIM = 16785473;
        private const int PURCHASE_ALREADY_DONE = 16785490;
        private const int CoinsItemId = 2982;
        private const int LeaderboardTop = 5;
        private const int ClassCount = 13;

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _version;
        private readonly string _region;
        private readonly List<JsonObject> _players = new List<JsonObject>();
        private readonly List<JsonObject> _catalogue;
        private readonly Dictionary<string, JsonObject> _trades = new Dictionary<string, JsonObject>();

        public GameServer(string url, string version, string region)
        {
            _version = version;
            _region = region;
            string path = Path.Combine(AppContext.BaseDirectory, "stubs", "catalogue.json");
            _catalogue = JsonNode.Parse(File.ReadAllText(path)).AsArray().Select(p => p.AsObject()).ToList();
            string[] names = { "Ayla", "Borin", "Cass", "Dune", "Esko", "Fenn", "Gale", "Hale" };
            for (int i = 0; i < names.Length; i++)
                _players.Add(NewPlayer(names[i], names[i], 2 + i * 2, 4 - i % 4));
            _listener.Prefixes.Add(url);
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>
        /// While closed (between seasons), the leaderboard is empty.
        /// </summary>
        public bool LeaderboardOpen { get; set; } = true;

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                JsonObject answer;
                lock (_players)
                    answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), JsonNode.Parse(body).AsObject());
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
                context.Response.ContentType = "application/json";
                // No connection outlives its answer, so a restarted server gets only new ones.
                context.Response.KeepAlive = false;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JsonObject Answer(string path, JsonObject request)
        {
            if (path == "metadata")
            {
                if ((string)request["region"] != _region)
                    return Error(INVALID_REGION, "Region not served");
                if ((string)request["version"] != _version)
                    return Error(UNKNOWN_VERSION, "Unknown version");
                return Data(new JsonObject { ["version"] = _version, ["region"] = _region });
            }
            if (path == "login")
                return Login(request);

            JsonObject player = _players.FirstOrDefault(p => (string)p["token"] == (string)request["token"]);
            if (player == null)
                return Error(NOT_AUTHORIZED, "Unknown token");
            switch (path)
            {
                case "profile/command":
                    return Command(player, (string)request["command"], request["data"].AsObject());
                case "leaderboard":
                    return Leaderboard(player);
                case "store/primarytrades":
                    return Data(new JsonArray(_catalogue.Select(Trade).ToArray()));
                default:
                    return Error(BAD_JSON_COMMAND, "Unknown request " + path);
            }
        }

        private JsonObject Login(JsonObject request)
        {
            if ((string)request["loginType"] != "Guest")
                return Error(NOT_AUTHORIZED, "Only guest accounts are served");
            string deviceId = (string)request["deviceId"];
            JsonObject player = _players.FirstOrDefault(p => (string)p["deviceId"] == deviceId);
            if (player == null)
            {
                player = NewPlayer("Guest" + (1000 + _players.Count), deviceId, 25, 0);
                player["unlockedClasses"] = new JsonArray("Ninja");
                _players.Add(player);
            }
            player["token"] = Guid.NewGuid().ToString("N");
            return Data(new JsonObject { ["token"] = (string)player["token"], ["profile"] = player.DeepClone() });
        }

        private JsonObject Command(JsonObject player, string command, JsonObject data)
        {
            switch (command)
            {
                case "WritePublicData":
                    player["publicData"][(string)data["key"]] = data["value"].DeepClone();
                    return Data(null);
                case "CollectLevelReward":
                    var rewards = player["collectedRewards"].AsArray();
                    if (rewards.Any(r => (int)r == (int)data["levelUpRewardId"]))
                        return Error(INVALID_REWARD_CLAIM, "Reward already collected");
                    rewards.Add((int)data["levelUpRewardId"]);
                    return Data(null);
                case "NotifyTutorialMissionEnd":
                    if ((string)data["result"] == "Win")
                    {
                        // The report holds only the class that played, the one with a level.
                        var levels = data["xpInfos"]["level"].AsArray();
                        for (int i = 0; i < levels.Count; i++)
                        {
                            if ((int)levels[i] > 0)
                            {
                                foreach (var key in new[] { "level", "xpInLevel", "globalXp" })
                                    player["secured"][key][i] = (int)data["xpInfos"][key][i];
                            }
                        }
                        var unlocked = player["unlockedClasses"].AsArray();
                        if ((int)data["missionIndex"] == 3 && !unlocked.Any(c => (string)c == "Knight"))
                            unlocked.Add("Knight");
                    }
                    return Data(player.DeepClone());
                case "InitPrimaryTrade":
                    if (!_catalogue.Any(p => (string)p["productId"] == (string)data["productId"]))
                        return Error(UNKNOWN_TRADE, "Unknown product");
                    string purchaseNumber = Guid.NewGuid().ToString("N");
                    _trades[purchaseNumber] = new JsonObject { ["productId"] = (string)data["productId"], ["player"] = (string)player["profileId"] };
                    return Data(new JsonObject { ["purchaseNumber"] = purchaseNumber });
                case "ExecPrimaryTrade":
                    JsonObject trade;
                    if (!_trades.TryGetValue((string)data["purchaseNumber"] ?? string.Empty, out trade) || (string)trade["productId"] != (string)data["productId"])
                        return Error(UNKNOWN_TRADE, "Unknown purchase");
                    if (trade["transactionId"] != null)
                        return Error(PURCHASE_ALREADY_DONE, "Purchase already done");
                    trade["transactionId"] = (string)data["transactionId"];
                    var product = _catalogue.First(p => (string)p["productId"] == (string)trade["productId"]);
                    if ((int)product["itemId"] == CoinsItemId)
                        player["currency"] = (int)player["currency"] + (int)product["amount"];
                    else
                        player["counters"]["packsBought"] = (int)player["counters"]["packsBought"] + (int)product["amount"];
                    return Data(new JsonObject { ["transactionId"] = (string)data["transactionId"] });
                case "UpdatePrimaryTrade":
                    if (!_trades.ContainsKey((string)data["purchaseNumber"] ?? string.Empty))
                        return Error(INVALID_PARAM, "Unknown purchase");
                    _trades[(string)data["purchaseNumber"]]["clientState"] = (string)data["clientState"];
                    return Data(null);
                default:
                    return Error(BAD_JSON_COMMAND, "Unknown command " + command);
            }
        }

        /// <summary>
        /// The best players by rank (lower is better), then stars, and the requester, by position.
        /// </summary>
        private JsonObject Leaderboard(JsonObject requester)
        {
            var entries = new JsonArray();
            if (LeaderboardOpen)
            {
                var ranking = _players.OrderBy(p => (int)p["rank"]).ThenByDescending(p => (int)p["stars"]).ToList();
                for (int i = 0; i < ranking.Count; i++)
                {
                    if (i < LeaderboardTop || ranking[i] == requester)
                    {
                        entries.Add(new JsonObject
                        {
                            ["username"] = (string)ranking[i]["username"],
                            ["rank"] = (int)ranking[i]["rank"],
                            ["stars"] = (int)ranking[i]["stars"],
                            ["position"] = i + 1,
                            ["requester"] = ranking[i] == requester
                        });
                    }
                }
            }
            return Data(new JsonObject { ["entries"] = entries });
        }

        private static JsonObject Trade(JsonObject product)
        {
            return new JsonObject
            {
                ["source"] = new JsonObject { ["product_id"] = (string)product["productId"] },
                ["result"] = new JsonObject { ["items"] = new JsonArray(new JsonObject { ["amount"] = ((int)product["amount"]).ToString() }) }
            };
        }

        private static JsonObject NewPlayer(string username, string deviceId, int rank, int stars)
        {
            var profile = new
            {
                profileId = Guid.NewGuid().ToString("N"),
                deviceId,
                username,
                currency = 0,
                craftCurrency = 0,
                season = 1,
                rank,
                stars,
                secured = new { level = Enumerable.Repeat(1, ClassCount).ToArray(), xpInLevel = new int[ClassCount], globalXp = new int[ClassCount] },
                unlockedClasses = new string[0],
                hasFinishedTutorialOnce = false,
                isCurrentQuestDayCompleted = false,
                publicData = new Dictionary<string, bool>(),
                collectedRewards = new int[0],
                counters = new { totalCoins = 0, totalCraftCurrency = 0, packsBought = 0, firstConnectionTimeStamp = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond }
            };
            return JsonSerializer.SerializeToNode(profile, Options).AsObject();
        }

        private static JsonObject Data(JsonNode data)
        {
            return new JsonObject { ["errorCode"] = 0, ["errorMessage"] = null, ["data"] = data };
        }

        private static JsonObject Error(int errorCode, string errorMessage)
        {
            return new JsonObject { ["errorCode"] = errorCode, ["errorMessage"] = errorMessage, ["data"] = null };
        }
    }
}
