/*
 * Marks a field or property to be skipped by the JSON serializer when serializing, deserializing,
 * or both (the default).
 */
using System;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnore : Attribute
    {
        public JsonIgnore(JsonIgnoreWhen usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing)
        {
            Usage = usage;
        }

        public JsonIgnoreWhen Usage { get; private set; }
    }
}
