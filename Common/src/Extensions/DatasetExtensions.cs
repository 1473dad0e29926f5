using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Common.Extensions;

public static class DatasetExtensions
{
    /// <summary>
    /// Builds one column per public property of the list's first generic argument and one row per
    /// item.
    /// </summary>
    public static DataTable ToDatatable(this IEnumerable list, string name)
    {
        var dt = new DataTable(name);
        var type = list.GetListType();
        var properties = type.GetProperties();

        foreach (var t in properties)
        {
            // DataTable columns cannot be Nullable<T>, so an int? property becomes an int column.
            dt.Columns.Add(t.Name, Nullable.GetUnderlyingType(t.PropertyType) ?? t.PropertyType);
        }

        foreach (var item in list)
        {
            // Values come from the list's declared type, so they line up with the columns even
            // when an item is of a derived type with extra properties.
            dt.Rows.Add(properties.Select(p => p.GetValue(item)).ToArray());
        }

        return dt;
    }

    public static Type GetListType(this IEnumerable list)
    {
        if (!list.GetType().IsGenericType)
            throw new ArgumentNullException("Type should be generic");

        return list.GetType().GenericTypeArguments.First();
    }

    public static List<object> GetValuesFromObject<TInput>(TInput item)
    {
        return item.GetType().GetProperties().Select(a => a.GetValue(item)).ToList();
    }
}
