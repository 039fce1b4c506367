using System;
using System.Globalization;
using LitJson;

namespace Alsanor.RoadToGlory.Parser
{
    // Reads optional values of the server's objects: a missing key or a null gives the default.
    public static class JsonValues
    {
        public static bool Has(JsonData json, string key)
        {
            return json != null && json.IsObject && json.ContainsKey(key) && json[key] != null;
        }

        public static double Number(JsonData json, string key, double fallback = 0)
        {
            if (!Has(json, key))
            {
                return fallback;
            }
            double value;
            return double.TryParse(json[key].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        public static int Int(JsonData json, string key, int fallback = 0)
        {
            return (int)Math.Round(Number(json, key, fallback));
        }

        public static string Text(JsonData json, string key, string fallback = null)
        {
            return Has(json, key) ? json[key].ToString() : fallback;
        }

        public static T Enum<T>(JsonData json, string key, T fallback) where T : struct
        {
            T value;
            return System.Enum.TryParse(Text(json, key, string.Empty), true, out value) ? value : fallback;
        }
    }
}
