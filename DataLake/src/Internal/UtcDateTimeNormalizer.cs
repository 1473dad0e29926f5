/*
 * Sets each public readable and writable DateTime or DateTime? property of a record to UTC Kind in
 * place and returns the same instance. The matching properties are found by reflection and cached
 * per type, so the property scan is normally done once per type. The scan uses the static type
 * argument, not the runtime type, so properties declared only on a derived class are skipped.
 */
using System.Collections.Concurrent;
using System.Reflection;

namespace DataLake.Internal;

internal static class UtcDateTimeNormalizer
{
    private static readonly ConcurrentDictionary<Type, PropertyInfo[]> DateTimeProperties = new();

    public static TRecord Normalize<TRecord>(TRecord record) where TRecord : class
    {
        foreach (PropertyInfo property in GetDateTimeProperties(typeof(TRecord)))
        {
            object? value = property.GetValue(record);
            // Local values are converted to UTC; Unspecified values are only relabelled as UTC
            // without conversion. A null DateTime? boxes to null and is left
            // unchanged.
            if (value is DateTime dateTime && dateTime.Kind != DateTimeKind.Utc)
            {
                property.SetValue(record, dateTime.Kind == DateTimeKind.Local
                    ? dateTime.ToUniversalTime()
                    : DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
            }
        }

        return record;
    }

    /// <summary>
    /// Both CanRead and CanWrite are required because each value is read before it may be written
    /// back.
    /// </summary>
    private static PropertyInfo[] GetDateTimeProperties(Type type) => DateTimeProperties.GetOrAdd(
        type,
        static recordType => recordType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(property => property.CanRead && property.CanWrite &&
                               (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?)))
            .ToArray());
}
