/*
 * Reads typed values by key from a JSON object by converting each value's string form. A missing
 * key logs an error and returns a fallback: 0, false, "N/A", DateTime.MinValue or the enum's
 * default. A key that is present but holds text that can't be converted throws instead of falling
 * back.
 */
using LitJson;
using System;
using UnityEngine;

/// <summary>
/// Json data extensions. <see cref="JsonData"/> extensions.
/// </summary>
public static class JSonDataExtensions
{
    public static int ParseInt32(this JsonData j, string key)
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            return Convert.ToInt32(j.AsDictionary[key].ToString());
        }
        LogKeyNotFound(key);
        return 0;
    }

    public static long ParseInt64(this JsonData j, string key)
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            return Convert.ToInt64(j.AsDictionary[key].ToString());
        }
        LogKeyNotFound(key);
        return 0;
    }

    public static DateTime ParseUnixTimestamp(this JsonData j, string key)
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            // The key is looked up again through ParseInt64, so the value must be whole seconds.
            // Text such as "1.5" makes Convert.ToInt64 throw.
            return DateTimeExtensions.FromUnixTimestamp(ParseInt64(j, key));
        }
        LogKeyNotFound(key);
        return DateTime.MinValue;
    }

    private static void LogKeyNotFound(string key)
    {
        Debug.LogError(string.Format("Config key is not found : {0}", key));
    }

    public static string ParseString(this JsonData j, string key)
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            return j.AsDictionary[key].ToString();
        }
        LogKeyNotFound(key);
        return "N/A";
    }

    public static double ParseDouble(this JsonData j, string key)
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            return Convert.ToDouble(j.AsDictionary[key].ToString());
        }
        LogKeyNotFound(key);
        return 0;
    }

    public static TEnum ParseEnum<TEnum>(this JsonData j, string key) where TEnum : struct
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            var value = j.AsDictionary[key].ToString();
            // Enum.Parse is case-sensitive here and throws on unknown names. Numeric text is
            // accepted as the underlying value, even a number that matches no named member.
            return (TEnum)Enum.Parse(typeof(TEnum), value);
        }
        LogKeyNotFound(key);
        return new TEnum();
    }

    public static bool ParseBool(this JsonData j, string key)
    {
        if (j.AsDictionary.ContainsKey(key))
        {
            // bool.Parse accepts only "true" or "false", ignoring case, and throws on anything
            // else, including "1".
            return bool.Parse(j.AsDictionary[key].ToString());
        }
        LogKeyNotFound(key);
        return false;
    }
}
