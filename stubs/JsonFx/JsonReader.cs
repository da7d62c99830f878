// Stand-in for JsonFx v1's JsonReader; the parsing is done by Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    /// <summary>
    /// Reads JSON into a typed object by its public fields and properties, or into plain objects:
    /// objects as Dictionary&lt;string, object&gt;, arrays as object[], numbers as int, long or double.
    /// </summary>
    public class JsonReader
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        private readonly string input_;

        public JsonReader(string input, JsonReaderSettings settings)
        {
            input_ = input;
        }

        public T Deserialize<T>()
        {
            return Deserialize<T>(input_);
        }

        public static T Deserialize<T>(string value)
        {
            if (typeof(T) == typeof(object))
            {
                return (T)Deserialize(value);
            }
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }

        public static object Deserialize(string value)
        {
            return ToPlain(JsonConvert.DeserializeObject<JToken>(value, Settings));
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToArray();
                case JTokenType.Integer:
                    long number = token.Value<long>();
                    return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
