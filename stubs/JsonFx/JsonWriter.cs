// Stand-in for JsonFx v1's JsonWriter; the writing is done by Newtonsoft.Json.
using System.Text;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    /// <summary>
    /// Writes an object as JSON by its public fields and properties.
    /// </summary>
    public class JsonWriter
    {
        private readonly StringBuilder output_;

        public JsonWriter(StringBuilder output, JsonWriterSettings settings)
        {
            output_ = output;
        }

        public void Write(object value)
        {
            output_.Append(Serialize(value));
        }

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
