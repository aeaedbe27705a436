// Stands in for JsonFx's JsonWriter (namespace JsonFx.Json): objects to JSON text, handed on to
// Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
