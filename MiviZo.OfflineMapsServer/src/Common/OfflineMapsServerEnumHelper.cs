/*
 * Maps enum members to and from the extension and processable flag attached by attributes, using
 * reflection on the member's field. Members without the attribute read as an empty extension or
 * false.
 */
using System;
using System.Linq;
using MiviZo.OfflineMapsServer.Common.Attributes;
using Common;

namespace MiviZo.OfflineMapsServer.Common
{
    public static class OfflineMapsServerEnumHelper
    {
        public static string GetFileNameExtensionAttribute(object enumObj)
        {
            // GetField looks the member up by its ToString name, so enumObj must be a single named
            // member; an undefined number or a flag combination finds no field.
            var attr = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(typeof(FileNameExtensionAttribute), false).FirstOrDefault();
            if (attr != null)
            {
                var attrObj = attr as FileNameExtensionAttribute;
                return attrObj.Extension;
            }
            return string.Empty;
        }

        public static bool GetEnumValueByFileNameExtension<T>(string extension, out T enumValue) where T : Enum
        {
            var enumValues = EnumHelper.GetEnumValues<T>();

            // Matching is an exact, case-sensitive string comparison, and the first match wins. An
            // empty extension argument matches the first member that has no extension attribute.
            if (enumValues.Any(x => OfflineMapsServerEnumHelper.GetFileNameExtensionAttribute(x) == extension))
            {
                enumValue = enumValues.Where(x => OfflineMapsServerEnumHelper.GetFileNameExtensionAttribute(x) == extension).First();

                return true;
            }

            enumValue = default(T);
            return false;
        }
        public static bool GetFileTypeProcessableAttribute(object enumObj)
        {
            var attr = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(typeof(FileTypeProcessableAttribute), false).FirstOrDefault();
            if (attr != null)
            {
                var attrObj = attr as FileTypeProcessableAttribute;
                return attrObj.IsProcessable;
            }
            return false;
        }
    }
}
