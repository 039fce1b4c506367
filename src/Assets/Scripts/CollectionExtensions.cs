using System.Collections;
using System.Linq;

public static class CollectionExtensions
{
    public static bool IsNullOrEmptyCollection(this ICollection collection)
    {
        return collection == null || collection.Count == 0;
    }

    public static string ToReadableString(this IDictionary dictionary)
    {
        return string.Join(", ", dictionary.Keys.Cast<object>().Select(key => key + ": " + dictionary[key]));
    }
}
