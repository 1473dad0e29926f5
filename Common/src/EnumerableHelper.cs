/*
 * Sequence helpers for batching, de-duplicating by key and testing for empty or single-element
 * sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class EnumerableHelper
    {
        public static IEnumerable<IEnumerable<T>> Chunk<T>(IEnumerable<T> source, int chunksize)
        {
            // Each round calls Any and yields a lazy Take over a growing chain of Skip calls, so
            // the source is re-enumerated from the start for every chunk. For example, five items
            // with size 2 give [1,2], [3,4], [5].
            while (source.Any())
            {
                yield return source.Take(chunksize);
                source = source.Skip(chunksize);
            }
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                // HashSet.Add returns false for a key already seen, so the first element per key
                // wins and later duplicates are dropped as the sequence streams.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            // Any reads at most one element.
            return source == null || !source.Any();
        }

        public static bool HasSingle<T>(this IEnumerable<T> sequence)
        {
            if (sequence is ICollection<T> collection)
            {
                return collection.Count == 1;
            }

            using (var e = sequence.GetEnumerator())
            {
                // Requires one successful MoveNext followed by a failed one, so at most two
                // elements are read.
                return e.MoveNext() && !e.MoveNext();
            }
        }
    }
}
