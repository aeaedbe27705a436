// Stands in for UnitySerializer (namespace Serialization): whole object graphs to bytes and back,
// with the type of each object stored beside it, handed on to Newtonsoft.Json (UTF-8 JSON).
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Serialization
{
    public static class UnitySerializer
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            // Read-only collections (computed views) are rebuilt by their owners, not filled in.
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static byte[] Serialize(object item)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(item, typeof(object), settings));
        }

        public static void Serialize(object item, Stream target)
        {
            byte[] bytes = Serialize(item);
            target.Write(bytes, 0, bytes.Length);
        }

        public static object Deserialize(byte[] data)
        {
            return JsonConvert.DeserializeObject(Encoding.UTF8.GetString(data), settings);
        }

        /// <summary>
        /// The stored object, or default(T) when it is of another type.
        /// </summary>
        public static T Deserialize<T>(byte[] data)
        {
            object item = Deserialize(data);
            return item is T ? (T)item : default(T);
        }

        public static T Deserialize<T>(Stream source)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                source.CopyTo(buffer);
                return Deserialize<T>(buffer.ToArray());
            }
        }
    }
}
