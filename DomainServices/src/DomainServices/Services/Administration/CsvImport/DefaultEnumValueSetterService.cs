/*
 * Replaces enum property values that are not defined members of their enum type with a fallback
 * value. Writable public enum properties are found by reflection, and their defined values and any
 * DefaultValueAttribute are gathered. Each record is then checked against every such property and
 * changed in place.
 */
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Services.Administration.CsvImport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    

    internal class DefaultEnumValueSetterService : IDefaultEnumValueSetterService
    {
        public List<T> SetForRecordsWithInvalidEnumValue<T>(List<T> records)
        {
            var enumPropertiesInfo = GetWritableEnumProperties<T>()
                .Select(x => new
                {
                    Property = x,
                    AvailableValues = x.PropertyType.GetEnumValues().Cast<object>(),
                    DefaultValue = GetDefaultValue(x)
                });

            foreach (var record in records)
            {
                foreach (var info in enumPropertiesInfo)
                {
                    var currentValue = info.Property.GetValue(record);
                    // A value outside the defined set is replaced; defined values are left alone.
                    // For example, 7 on an enum with members 0 and 1 gets replaced.
                    if (info.AvailableValues != null && !info.AvailableValues.Contains(currentValue))
                    {
                        // The property's DefaultValueAttribute value wins. Without one, the first
                        // value returned by GetEnumValues is used.
                        var defaultValue = info.DefaultValue != null ? info.DefaultValue : info.AvailableValues.FirstOrDefault();
                        info.Property.SetValue(record, defaultValue);
                    }
                }
            }

            // The records were changed in place, and the same list is returned.
            return records;
        }

        private object GetDefaultValue(PropertyInfo propertyInfo)
        {
            // Only attributes declared directly on the property count, because inherit is false.
            // If several are present, the first one is used.
            var attributes = (System.ComponentModel.DefaultValueAttribute[])propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Value;
            }

            return null;
        }

        private IEnumerable<PropertyInfo> GetWritableProperties<T>()
        {
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.CanRead && x.CanWrite);
        }

        private IEnumerable<PropertyInfo> GetWritableEnumProperties<T>()
        {
            return GetWritableProperties<T>().Where(x => x.PropertyType.IsEnum);
        }
    }
}
