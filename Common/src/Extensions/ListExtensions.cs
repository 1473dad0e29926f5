using System.Collections.Generic;

namespace Common.Extensions;

public static class ListExtensions
{
    /// <summary>
    /// Adds the item only when condition is true; otherwise the list is unchanged.
    /// </summary>
    public static void Add<T>(this List<T> list, T item, bool condition)
    {
        if (condition)
        {
            list.Add(item);
        }
    }
}
