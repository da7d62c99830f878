// Stand-in for JsonFx v1's JsonReaderSettings and JsonWriterSettings (the defaults only).
namespace JsonFx.Json
{
    public class JsonReaderSettings
    {
    }

    public class JsonWriterSettings
    {
    }
}
