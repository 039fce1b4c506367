// Replacement for LitJson's JsonData: a JSON value, array or object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace LitJson
{
    public enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    [Flags]
    public enum JsonIgnoreWhen
    {
        Serializing = 1,
        Deserializing = 2
    }

    public class JsonData : IEquatable<JsonData>
    {
        JsonType _type;
        object _value;
        OrderedDictionary<string, JsonData> _object;
        List<JsonData> _array;

        public JsonData()
        {
        }

        public JsonData(bool value) { Set(JsonType.Boolean, value); }
        public JsonData(int value) { Set(JsonType.Int, value); }
        public JsonData(long value) { Set(JsonType.Long, value); }
        public JsonData(double value) { Set(JsonType.Double, value); }

        public JsonData(string value)
        {
            Set(value == null ? JsonType.None : JsonType.String, value);
        }

        public JsonData(object value)
        {
            switch (value)
            {
                case null: break;
                case JsonData d: _type = d._type; _value = d._value; _object = d._object; _array = d._array; break;
                case bool b: Set(JsonType.Boolean, b); break;
                case string s: Set(JsonType.String, s); break;
                case int or short or byte or sbyte or ushort: Set(JsonType.Int, Convert.ToInt32(value)); break;
                case long or uint or ulong: Set(JsonType.Long, Convert.ToInt64(value)); break;
                case double or float or decimal: Set(JsonType.Double, Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
                case Enum e: Set(JsonType.Int, Convert.ToInt32(e)); break;
                default:
                    var parsed = JsonMapper.ToObject(JsonMapper.ToJson(value));
                    _type = parsed._type; _value = parsed._value; _object = parsed._object; _array = parsed._array;
                    break;
            }
        }

        void Set(JsonType type, object value)
        {
            _type = type;
            _value = value;
            _object = null;
            _array = null;
        }

        public bool IsObject { get { return _type == JsonType.Object; } }
        public bool IsArray { get { return _type == JsonType.Array; } }
        public bool IsInt { get { return _type == JsonType.Int; } }

        public void SetJsonType(JsonType type)
        {
            if (_type == type)
            {
                return;
            }
            Set(type, null);
            switch (type)
            {
                case JsonType.Object: _object = new OrderedDictionary<string, JsonData>(); break;
                case JsonType.Array: _array = new List<JsonData>(); break;
                case JsonType.String: _value = string.Empty; break;
                case JsonType.Int: _value = 0; break;
                case JsonType.Long: _value = 0L; break;
                case JsonType.Double: _value = 0.0; break;
                case JsonType.Boolean: _value = false; break;
            }
        }

        public IDictionary<string, JsonData> AsDictionary
        {
            get { return EnsureObject(); }
        }

        public IList<JsonData> AsArray
        {
            get { return EnsureArray(); }
        }

        public bool ContainsKey(string key)
        {
            return EnsureObject().ContainsKey(key);
        }

        public JsonData this[string key]
        {
            get { return EnsureObject()[key]; }
            set { EnsureObject()[key] = value; }
        }

        public int Add(object value)
        {
            var list = EnsureArray();
            list.Add(value == null ? null : value as JsonData ?? new JsonData(value));
            return list.Count - 1;
        }

        OrderedDictionary<string, JsonData> EnsureObject()
        {
            if (_type == JsonType.None)
            {
                SetJsonType(JsonType.Object);
            }
            if (_type != JsonType.Object)
            {
                throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            }
            return _object;
        }

        List<JsonData> EnsureArray()
        {
            if (_type == JsonType.None)
            {
                SetJsonType(JsonType.Array);
            }
            if (_type != JsonType.Array)
            {
                throw new InvalidOperationException("Instance of JsonData is not a list");
            }
            return _array;
        }

        public static implicit operator JsonData(bool data) { return new JsonData(data); }
        public static implicit operator JsonData(int data) { return new JsonData(data); }
        public static implicit operator JsonData(long data) { return new JsonData(data); }
        public static implicit operator JsonData(double data) { return new JsonData(data); }
        public static implicit operator JsonData(string data) { return data == null ? null : new JsonData(data); }

        public static explicit operator int(JsonData data) { return Convert.ToInt32(data.Number(), CultureInfo.InvariantCulture); }

        public static explicit operator string(JsonData data)
        {
            return data == null || data._type == JsonType.None ? null : data.ToString();
        }

        object Number()
        {
            switch (_type)
            {
                case JsonType.Int:
                case JsonType.Long:
                case JsonType.Double:
                    return _value;
                case JsonType.String:
                    return double.Parse((string)_value, CultureInfo.InvariantCulture);
                default:
                    throw new InvalidCastException("Instance of JsonData doesn't hold a number");
            }
        }

        public string ToJson()
        {
            var builder = new StringBuilder();
            Write(this, builder);
            return builder.ToString();
        }

        static void Write(JsonData data, StringBuilder builder)
        {
            if (data == null || data._type == JsonType.None)
            {
                builder.Append("null");
                return;
            }
            switch (data._type)
            {
                case JsonType.Object:
                    builder.Append('{');
                    var first = true;
                    foreach (var pair in data._object)
                    {
                        if (!first)
                        {
                            builder.Append(',');
                        }
                        first = false;
                        WriteString(pair.Key, builder);
                        builder.Append(':');
                        Write(pair.Value, builder);
                    }
                    builder.Append('}');
                    break;
                case JsonType.Array:
                    builder.Append('[');
                    for (var i = 0; i < data._array.Count; i++)
                    {
                        if (i > 0)
                        {
                            builder.Append(',');
                        }
                        Write(data._array[i], builder);
                    }
                    builder.Append(']');
                    break;
                case JsonType.String:
                    WriteString((string)data._value, builder);
                    break;
                case JsonType.Boolean:
                    builder.Append((bool)data._value ? "true" : "false");
                    break;
                case JsonType.Double:
                    var text = ((double)data._value).ToString("R", CultureInfo.InvariantCulture);
                    builder.Append(text);
                    if (text.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0)
                    {
                        builder.Append(".0");
                    }
                    break;
                default:
                    builder.Append(Convert.ToString(data._value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        static void WriteString(string text, StringBuilder builder)
        {
            builder.Append('"');
            foreach (var c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }

        public override string ToString()
        {
            switch (_type)
            {
                case JsonType.None: return string.Empty;
                case JsonType.Object:
                case JsonType.Array: return ToJson();
                default: return _value.ToString();
            }
        }

        public bool Equals(JsonData other)
        {
            if (other == null || other._type != _type)
            {
                return false;
            }
            switch (_type)
            {
                case JsonType.Object:
                    return _object.Count == other._object.Count && _object.All(pair =>
                        other._object.TryGetValue(pair.Key, out var value) && Equals(pair.Value, value));
                case JsonType.Array:
                    return _array.SequenceEqual(other._array);
                default:
                    return Equals(_value, other._value);
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as JsonData);
        }

        public override int GetHashCode()
        {
            return _type == JsonType.Object || _type == JsonType.Array ? ToJson().GetHashCode() : (_value ?? 0).GetHashCode();
        }
    }
}
