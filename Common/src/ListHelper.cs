/*
 * Inserts a new T at index 0 of the given list, changing it in place, and returns that same list.
 */
using System.Collections.Generic;

namespace Common
{
    public static class ListHelper
    {
        public static IList<T> InsertEmptyItem<T>(IList<T> source) where T : new()
        {
            source.Insert(0, new T());
            return source;
        }
    }
}
