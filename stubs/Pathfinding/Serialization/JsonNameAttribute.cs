// Stands in for the A* library's JsonFx JsonNameAttribute: the name a member is stored under in
// serialized graph settings.
using System;

namespace Pathfinding.Serialization.JsonFx
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonNameAttribute : Attribute
    {
        // Graph settings are not serialized here, so the name is not kept.
        public JsonNameAttribute(string name)
        {
        }
    }
}
