// Replacement for Boomlagoon JSON: only the members that JsonUtil calls; System.Text.Json does the parsing.
using System.Text.Json;

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
        JsonElement root;

        /// <summary>
        /// Malformed JSON throws here, unlike Boomlagoon, whose Parse returns null.
        /// </summary>
        public static JSONObject Parse(string json) => new JSONObject { root = JsonDocument.Parse(json).RootElement };
        public JSONArray GetArray(string key) => new JSONArray { items = root.GetProperty(key) };
    }

    public class JSONArray
    {
        internal JsonElement items;

        public int Length => items.GetArrayLength();
        public JSONValue this[int index] => new JSONValue { element = items[index] };
    }

    public class JSONValue
    {
        internal JsonElement element;

        public string Str => element.GetString();
    }
}
