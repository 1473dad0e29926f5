/*
 * Extension methods over Newtonsoft.Json that convert objects to JSON text and back. ToObject uses
 * the invariant culture unless told otherwise, so culture-sensitive values do not depend on the
 * current thread culture. The OrNull variants return null for null input without calling the
 * serializer, and ToObjectOrDefault turns any parse failure into a fallback value.
 */
using Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;

namespace Common
{
    public static class JsonHelper
    {
        public static string ToJson(this object obj, Formatting formatting = Formatting.None)
        {
            try
            {
                return JsonConvert.SerializeObject(obj, Formatting.Indented);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// With true, the serializer's Culture is InvariantCulture; with false, Newtonsoft's
        /// default settings apply.
        /// </summary>
        public static T ToObject<T>(this string json, bool withInvariantCultureSetting)
        {
            return withInvariantCultureSetting
                    ? JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { Culture = CultureInfo.InvariantCulture })
                    : JsonConvert.DeserializeObject<T>(json);
        }

        public static T ToTypedObjectOrNull<T>(this string json)
            where T : class
        {
            return json != null ? JsonConvert.DeserializeObject<T>(json) : default(T);
        }

        public static dynamic ToObjectOrNull(this string json)
        {
            return json != null ? JsonConvert.DeserializeObject(json) : null;
        }

        public static string ToJsonOrNull(this object obj)
        {
            return obj != null ? JsonConvert.SerializeObject(obj) : null;
        }

        public static T ToObject<T>(this string json)
        {
            return ToObject<T>(json, true);
        }

        /// <summary>
        /// Uses the invariant culture and default(T), so a malformed string gives null or a
        /// zero-like value and logs nothing.
        /// </summary>
        public static T ToObjectOrDefault<T>(this string json)
        {
            return ToObjectOrDefault<T>(json, true, default(T));
        }

        public static T ToObjectOrDefault<T>(this string json, bool withInvariantCultureSetting, T defaultValue, ILogger logger = null)
        {
            try
            {
                return ToObject<T>(json, withInvariantCultureSetting);
            }
            catch (Exception ex)
            {
                // Without a logger the exception is dropped, and only the fallback value shows
                // that parsing failed.
                logger?.Error(ex);
                return defaultValue;
            }
        }

        /// <summary>
        /// Expects a JObject, such as ToObjectOrNull returns for a JSON object, and maps it onto T.
        /// </summary>
        public static T ToSpecifiedType<T>(this object dynamicObject)
        {
            var jobject = dynamicObject as JObject;
            return jobject.ToObject<T>();
        }
    }
}
