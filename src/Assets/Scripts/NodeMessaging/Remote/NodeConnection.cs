using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Assets.Scripts;
using Assets.Scripts.NetworkClasses;

namespace NodeMessaging.Remote
{
    /// <summary>
    /// One answer of the game server. A request that could not reach the server, or whose answer
    /// was cut off, answers CONNECTION_DOWN with the exception that stopped it.
    /// </summary>
    public class NodeAnswer
    {
        public int errorCode { get; set; }
        public string errorMessage { get; set; }
        public JsonElement data { get; set; }

        [JsonIgnore]
        public Exception exception { get; set; }
    }

    /// <summary>
    /// Sends requests to the game server named in the settings. Answers come back on the main
    /// thread, in a later frame.
    /// </summary>
    public static class NodeConnection
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            Converters = { new JsonStringEnumConverter() }
        };

        private static readonly HttpClient Http = new HttpClient();

        public static async void Send(string path, object request, Action<NodeAnswer> answerHandler)
        {
            NodeAnswer answer;
            try
            {
                var content = new StringContent(JsonSerializer.Serialize(request, Options), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await Http.PostAsync(Config.getCurrent().serverUrl + path, content);
                answer = JsonSerializer.Deserialize<NodeAnswer>(await response.Content.ReadAsStringAsync(), Options);
            }
            catch (Exception e) when (e is HttpRequestException || e is JsonException)
            {
                answer = new NodeAnswer { errorCode = (int)NOSEC.CONNECTION_DOWN, errorMessage = e.Message, exception = e };
            }
            answerHandler(answer);
        }
    }
}
