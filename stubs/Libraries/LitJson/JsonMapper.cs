// Replacement for LitJson's JsonMapper: text to JsonData or typed objects and back (reads with Newtonsoft.Json).
using System;
using System.IO;
using Newtonsoft.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                if (!reader.Read())
                {
                    return null;
                }
                return Read(reader);
            }
        }

        public static T ToObject<T>(string json)
        {
            if (typeof(T) == typeof(JsonData))
            {
                return (T)(object)ToObject(json);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(object obj)
        {
            if (obj is JsonData data)
            {
                return data.ToJson();
            }
            return JsonConvert.SerializeObject(obj);
        }

        static JsonData Read(JsonReader reader)
        {
            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var obj = new JsonData();
                    obj.SetJsonType(JsonType.Object);
                    while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
                    {
                        var key = (string)reader.Value;
                        reader.Read();
                        obj[key] = Read(reader);
                    }
                    return obj;
                case JsonToken.StartArray:
                    var array = new JsonData();
                    array.SetJsonType(JsonType.Array);
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        array.AsArray.Add(Read(reader));
                    }
                    return array;
                case JsonToken.Integer:
                    var number = Convert.ToDecimal(reader.Value);
                    if (number >= int.MinValue && number <= int.MaxValue)
                    {
                        return new JsonData((int)number);
                    }
                    if (number >= long.MinValue && number <= long.MaxValue)
                    {
                        return new JsonData((long)number);
                    }
                    return new JsonData((double)number);
                case JsonToken.Float:
                    return new JsonData(Convert.ToDouble(reader.Value));
                case JsonToken.String:
                    return new JsonData((string)reader.Value);
                case JsonToken.Boolean:
                    return new JsonData((bool)reader.Value);
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                default:
                    throw new JsonReaderException("Unexpected token " + reader.TokenType);
            }
        }
    }
}
