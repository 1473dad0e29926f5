using System.Collections.Concurrent;
using System.Reflection;

namespace DataLake.Internal;

internal static class UtcDateTimeNormalizer
{
    /// <summary>
    /// Reflection runs once per record type, and later calls reuse the cached property list.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, PropertyInfo[]> DateTimeProperties = new();

    /// <summary>
    /// Mutates the given record in place and returns the same instance.
    /// </summary>
    public static TRecord Normalize<TRecord>(TRecord record) where TRecord : class
    {
        foreach (PropertyInfo property in GetDateTimeProperties(typeof(TRecord)))
        {
            object? value = property.GetValue(record);
            // SpecifyKind only relabels the kind and never converts: a Local 14:00 value stays
            // 14:00 and is read as 14:00 UTC. A null DateTime? boxes to null and is left
            // unchanged.
            if (value is DateTime dateTime && dateTime.Kind != DateTimeKind.Utc)
            {
                property.SetValue(record, DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
            }
        }

        return record;
    }

    private static PropertyInfo[] GetDateTimeProperties(Type type) => DateTimeProperties.GetOrAdd(
        type,
        static recordType => recordType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(property => property.CanRead && property.CanWrite &&
                               (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?)))
            .ToArray());
}
