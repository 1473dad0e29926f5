/*
 * Converts between strings and Guids without throwing: unparseable input gives the supplied
 * default or null, and a null Guid formats as an empty string.
 */
using System;

namespace Common
{
    public static class GuidHelper
    {
        public static Guid ParseToGuid(this string value, Guid defaultValue)
        {
            return Guid.TryParse(value, out Guid guid) ? guid : defaultValue;
        }

        public static Guid? TryParseGuid(string input)
        {
            if (Guid.TryParse(input, out Guid result))
            {
                return result;
            }
            return null;
        }

        public static string GuidToString(Guid? guid) => guid?.ToString() ?? string.Empty;
    }
}
