// Stands in for JsonFx's JsonReader (namespace JsonFx.Json): JSON text to objects, handed on to
// Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static object Deserialize(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type);
        }

        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
