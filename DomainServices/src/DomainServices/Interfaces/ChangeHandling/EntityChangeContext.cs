/*
 * Describes one entity change: a table name, an action type and a bag of field values keyed
 * without regard to case. Typed readers over that bag return null, an empty string or default for
 * a missing field instead of throwing, and they convert string forms where they can.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.ChangeHandling;

public class EntityChangeContext
{
    public string TableName { get; init; }
    public ActionTypeEnum OperationType { get; init; }

    /// <summary>
    /// Accepts a stored Guid or a string that parses as one; any other type gives null.
    /// </summary>
    public Guid? GetGuid(string fieldName)
    {
        if (!Fields.TryGetValue(fieldName, out var value)) return null;
        if (value is Guid guid) return guid;
        return value is string str && Guid.TryParse(str, out var parsed) ? parsed : null;
    }

    /// <summary>
    /// A missing field and a null value both yield an empty string.
    /// </summary>
    public string GetString(string fieldName)
    {
        if (!Fields.TryGetValue(fieldName, out var value)) return string.Empty;
        return value?.ToString() ?? string.Empty;
    }

    /// <summary>
    /// A stored int is returned as is. Otherwise the value's string form is parsed, so "42" gives
    /// 42, while "abc", null or a missing field gives null.
    /// </summary>
    public int? GetInt(string fieldName)
    {
        if (!Fields.TryGetValue(fieldName, out var value)) return null;
        if (value is int intValue) return intValue;
        return int.TryParse(value?.ToString(), out var parsed) ? parsed : null;
    }

    /// <summary>
    /// An exact type match wins. Otherwise only int, int?, string and enum targets are converted;
    /// anything else, or a failed conversion, returns default. Enums are built from a boxed int or
    /// from a member name matched without regard to case.
    /// </summary>
    public T GetValue<T>(string fieldName)
    {
        if (!Fields.TryGetValue(fieldName, out var value)) return default(T);

        if (value is T typedValue) return typedValue;

        try
        {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(int?))
            {
                if (int.TryParse(value?.ToString(), out var intValue)) return (T)(object)intValue;
            }

            if (typeof(T) == typeof(string))
            {
                return (T)(object)(value?.ToString() ?? string.Empty);
            }

            if (typeof(T).IsEnum)
            {
                if (value is int enumInt) return (T)Enum.ToObject(typeof(T), enumInt);
                var strValue = value?.ToString();
                if (strValue != null && Enum.TryParse(typeof(T), strValue, true, out var enumResult))
                    return (T)enumResult;
            }
        }
        catch
        {
            // conversion failed, fall through to default
        }

        return default;
    }

    public bool HasField(string fieldName) => Fields.ContainsKey(fieldName);

    /// <summary>
    /// The comparer makes "siteid" and "SiteId" find the same entry. An initializer that supplies
    /// its own dictionary replaces this one along with its comparer.
    /// </summary>
    public Dictionary<string, object> Fields { get; init; } = new(StringComparer.OrdinalIgnoreCase);
}
