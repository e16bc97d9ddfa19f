// Stand-in for the HTTP library's JSON helper (BestHTTP.JSON), handed on to the framework's JSON.
// Objects decode to Dictionary<string, object>, arrays to List<object>, numbers to double.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace BestHTTP.JSON
{
    public static class Json
    {
        public static object Decode(string json)
        {
            // Malformed or null text throws here; the library's Decode returns null instead.
            using (var document = JsonDocument.Parse(json))
                return ToObject(document.RootElement);
        }

        public static string Encode(object obj)
        {
            return JsonSerializer.Serialize(obj);
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    return element.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
                case JsonValueKind.Array:
                    return element.EnumerateArray().Select(ToObject).ToList();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
