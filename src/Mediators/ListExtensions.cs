using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Mediators
{
    public static class ListExtensions
    {
        public static void AddElements<T>(this List<T> list, params T[] elements)
        {
            list.AddRange(elements);
        }
    }
}
