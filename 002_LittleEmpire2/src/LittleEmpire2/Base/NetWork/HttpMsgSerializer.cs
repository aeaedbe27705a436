/*
 * Serializes objects to JSON text and reads them back with JsonFx, keeping a static map from
 * integer ids to the types a reply should become. Deserialize by id looks up the registered type
 * and returns null for an unknown id. The generic form needs no registration.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace LittleEmpire2.Base.NetWork
{
    class HttpMsgSerializer
    {
        public static Dictionary<int, Type> m_RegisterTypeMap = new Dictionary<int, Type>();
        /// <summary>
        /// An id already registered keeps its first type; the new one is ignored with a warning.
        /// </summary>
        public static void RegisterType(int id, Type type)
        {
            if (m_RegisterTypeMap.ContainsKey(id))
            {
                Logger.LogWarning("duplicate id: " + id);
                return;
            }
            m_RegisterTypeMap.Add(id, type);
        }
        public static void UnRegiserType(int id)
        {
            if (m_RegisterTypeMap.ContainsKey(id))
            {
                m_RegisterTypeMap.Remove(id);
            }
        }
        public static object Deserialize(int id, string str)
        {
            if (!m_RegisterTypeMap.ContainsKey(id))
            {
                Logger.LogWarning("unregistered id: " + id);
                return null;
            }
            Type requestType = m_RegisterTypeMap[id];
            return JsonReader.Deserialize(str, requestType);
        }
        public static T Deserialize<T>(string str)
        {
            return JsonReader.Deserialize<T>(str);
        }

        public static string Serialize(object msg)
        {
            if (msg == null)
            {
                return null;
            }
            string msgStr = JsonWriter.Serialize(msg);
            return msgStr;
        }

    }

}
