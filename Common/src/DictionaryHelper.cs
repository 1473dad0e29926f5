/*
 * Null-tolerant lookups over string and generic dictionaries, which return null or default instead
 * of throwing when the dictionary is null or the key is absent. Also provides Guid parsing of
 * stored values and extension lookups by nullable struct key. For a Dictionary argument the
 * Dictionary overloads are chosen over the IDictionary ones, and both behave alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public static class DictionaryHelper
    {
        /// <summary>
        /// Gets value from dictionary, returns null if key is not in the dictionary
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetValue(IDictionary<string, string> dictionary, string key)
        {
            return dictionary != null && dictionary.TryGetValue(key, out var value) ? value : null;
        }

        public static string GetValue(Dictionary<string, string> dictionary, string key)
        {
            if (dictionary != null && dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }

            return null;
        }

        /// <summary>
        /// Returns default(V) (null, 0 or false) for a null dictionary or a missing key, so a
        /// stored default value looks the same as an absent key.
        /// </summary>
        public static V GetValueOrDefault<K, V>(Dictionary<K, V> dictionary, K key)
        {
            if (dictionary != null && dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }

            return default(V);
        }

        /// <summary>
        /// Get value of name-value pair, where value is a Guid
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static Guid? TryGetValueAsGuid(IDictionary<string, string> dictionary, string key)
        {
            // A missing key, a null dictionary or text that is not a Guid all give null.
            return Guid.TryParse(GetValue(dictionary, key), out Guid stateId) ? stateId : null;
        }

        public static Guid? TryGetValueAsGuid(Dictionary<string, string> dictionary, string key)
        {
            if (dictionary != null && dictionary.ContainsKey(key))
            {
                var value = dictionary[key];

                if (Guid.TryParse(value, out Guid stateId))
                    return stateId;
            }

            return null;
        }

        public static TValue TryGetValueOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey? key)
           where TKey : struct
           where TValue : class
        {
            // Both a null key and a missing key give null.
            return key.HasValue && dictionary.TryGetValue(key.Value, out var value) ? value : null;
        }

        public static TValue GetValueOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey? key)
           where TKey : struct
           where TValue : class
        {
            // Unlike TryGetValueOrNull, a missing key throws KeyNotFoundException from the
            // indexer; only a null key yields null.
            return !key.HasValue ? null : dictionary[key.Value];
        }
    }
}
