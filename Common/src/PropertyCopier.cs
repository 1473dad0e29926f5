/*
 * Copies property values by reflection from one object onto another, pairing properties with the
 * same name and the exact same type. Static, lock-guarded dictionaries cache each generic type's
 * properties and the target match for each source type, target type and source property. Repeated
 * copies between the same pair therefore skip the search. Excluded names bypass that cache, and
 * target properties marked PropertyCopierSetIgnoreAttribute are never written.
 */
using Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common
{
    public static class PropertyCopier
    {
        private static readonly object mapLock = new object();
        private static readonly object propsFromLock = new object();
        private static readonly object propsToLock = new object();

        private static Dictionary<Type, PropertyInfo[]> properties = new Dictionary<Type, PropertyInfo[]>();
        /// <summary>
        /// Also stores null when a source property has no counterpart, so that miss is remembered
        /// too.
        /// </summary>
        private static Dictionary<Tuple<Type, Type, PropertyInfo>, PropertyInfo> map = new Dictionary<Tuple<Type, Type, PropertyInfo>, PropertyInfo>();

        public static void Copy<F, T>(F from, T to, List<string> excludedProperties = null)
        {
            PropertyInfo[] fromprops = null;
            lock (propsFromLock)
            {
                if (properties.ContainsKey(typeof(F)))
                {
                    fromprops = properties[typeof(F)];
                }
                else
                {
                    // Keyed on the generic type, not the runtime type, so a derived object passed
                    // as its base type copies only the base type's properties.
                    fromprops = typeof(F).GetProperties();
                    properties.Add(typeof(F), fromprops);
                }
            }

            PropertyInfo[] toProps = null;
            lock (propsFromLock)
            {
                if (properties.ContainsKey(typeof(T)))
                {
                    toProps = properties[typeof(T)];
                }
                else
                {
                    toProps = typeof(T).GetProperties();
                    properties.Add(typeof(T), toProps);
                }
            }

            if (excludedProperties == null)
            {
                excludedProperties = new List<string>();
            }

            foreach (var fromPropertyInfo in fromprops)
            {
                var key = new Tuple<Type, Type, PropertyInfo>(typeof(F), typeof(T), fromPropertyInfo);
                PropertyInfo toPropertyInfo = null;
                try
                {
                    PropertyInfo cachedInfo;
                    bool cached;
                    lock (mapLock)
                    {
                        cached = map.TryGetValue(key, out cachedInfo);
                    }
                    // An excluded name never uses the cache; the search below filters it out and
                    // yields null, so the property is skipped.
                    if (cached && !excludedProperties.Contains(fromPropertyInfo.Name))
                    {
                        toPropertyInfo = cachedInfo;
                    }
                    else
                    {
                        toPropertyInfo = toProps
                            .FirstOrDefault(x => x.Name == fromPropertyInfo.Name &&
                            x.PropertyType == fromPropertyInfo.PropertyType &&
                            !excludedProperties.Contains(x.Name));
                        lock (mapLock)
                        {
                            // Lookups for excluded names are not stored, so one call's exclusions
                            // cannot hide a property from later calls.
                            if (!map.ContainsKey(key) && !excludedProperties.Contains(fromPropertyInfo.Name))
                            {
                                map.Add(key, toPropertyInfo);
                            }
                        }
                    }
                }
                catch
                {
                    throw;
                }

                // Values are assigned as they are, so both objects end up sharing the same
                // reference-type values.
                if (toPropertyInfo != null && toPropertyInfo.SetMethod != null && fromPropertyInfo.GetMethod != null
                    && !toPropertyInfo.CustomAttributes.Any(x => x.AttributeType == typeof(PropertyCopierSetIgnoreAttribute)))
                {
                    toPropertyInfo.SetValue(to, fromPropertyInfo.GetValue(from));
                }
            }
        }

        public static void Copy<F, T>(F from, T to, string exclude)
        {
            Copy(from, to, new List<string> { exclude });
        }
    }

    public class PropertyCopierSetIgnoreAttribute : Attribute
    { }
}
