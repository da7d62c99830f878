// Stand-in for RFMiniJSON's Json; the parsing is done by System.Text.Json.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace RFMiniJSON
{
    /// <summary>
    /// Reads JSON into the shape the MessagePack decoder gives: objects as Dictionary&lt;object, object&gt;
    /// whose keys and string values are UTF-8 byte[], arrays as object[], numbers as long or double.
    /// </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return ToPlain(document.RootElement);
            }
        }

        private static object ToPlain(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var map = new Dictionary<object, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        map[Encoding.UTF8.GetBytes(property.Name)] = ToPlain(property.Value);
                    }
                    return map;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToPlain(item));
                    }
                    return list.ToArray();
                case JsonValueKind.String:
                    return Encoding.UTF8.GetBytes(element.GetString());
                case JsonValueKind.Number:
                    long number;
                    return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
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
