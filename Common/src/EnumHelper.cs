/*
 * Reads enum members and the attributes placed on their fields by reflection, turning them into
 * display strings, translation keys, colors, zoom levels, flags and contract lists. Most lookups
 * locate the member's field with GetField(value.ToString()), so the value must be a single defined
 * member: an undefined number or a flags combination produces a string that matches no field. Some
 * lookups guard that with "?." and fall back to a default, while others dereference the field
 * directly and throw instead. The contract-list and visible-value helpers call HasHiddenAttribute
 * to filter out members marked hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Common.Attributes;
using Common.Enums;
using Common.Exceptions;

namespace Common
{
    public class EnumHelper
    {
        public const int Empty = -1;

        private static ResourceManager resourceManager;

        /// <summary>
        /// Returns the enum constant's name split into words and upper-cased,
        /// or an empty string for null.
        /// </summary>
        /// <param name="value">The enum constant in question.</param>
        /// <returns>The upper-cased name with spaces between its words.</returns>
        public static string GetStringFromValue(object value)
        {
            if (value == null)
            {
                return "";
            }

            var type = value.GetType();
            if (type.IsEnum == false)
            {
                throw new ArgumentException("Value is not an enumerated type");
            }

            // The pattern matches a lowercase letter followed by an uppercase one and puts a space
            // between them, so "InProgress" becomes "In Progress" and then "IN PROGRESS". Runs of
            // capitals are not split: "HTTPServer" has no lowercase-then-uppercase pair and
            // becomes "HTTPSERVER".
            var result = Regex.Replace(value.ToString(),
             "([a-z])([A-Z])",
             delegate (Match x)
             {
                 return $"{x.Groups[1]} {x.Groups[2]}";
             }).ToUpper();

            return result;
        }


        public static T GetValueFromString<T>(string value) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }

            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be null");
            }
            // Underscores are removed from the input only, and both sides are lower-cased before
            // comparing. For example, "IN_PROGRESS" becomes "inprogress", which matches a member
            // named InProgress.
            string valueTemp = value.Replace("_", "");
            // If two names compare equal, the first one in Enum.GetValues order is returned, which
            // is ascending order of underlying value.
            foreach (T t in Enum.GetValues(typeof(T)))
            {
                if (t.ToString().ToLower().Equals(valueTemp.ToLower()))
                {
                    return t;
                }
            }

            throw new ArgumentException("Cannot find specified value in T enum");
        }

        /// <summary>
        /// Gets the description of an enum type from its description attribute,
        /// or the type name if it has none.
        /// </summary>
        /// <param name="enumType">The enum type in question.</param>
        /// <returns>The description associated with the type's description attribute.</returns>
        public static string GetDescription(Type enumType)
        {
            // Only attributes declared on the type itself are read, because inherit is false.
            IEnumerable<DescriptionAttribute> enumAttributes = enumType.GetCustomAttributes<DescriptionAttribute>(false);

            if (enumAttributes == null || !enumAttributes.Any())
            {
                // Type.ToString gives the namespace-qualified type name, not just the short name.
                return enumType.ToString();
            }

            return enumAttributes.First().Description;
        }

        /// <summary>
        /// Returns the translation key.
        /// </summary>
        /// <param name="enumObj"></param>
        /// <returns></returns>
        public static string GetTranslationKey(object enumObj)
        {
            // An undefined value or a flags combination gives a string that names no field.
            // GetField then returns null, "?." carries that null through, and the member's
            // ToString text is returned below.
            IEnumerable<TranslationKeyAttribute> enumAttributes = enumObj.GetType().GetField(enumObj.ToString())
                ?.GetCustomAttributes<TranslationKeyAttribute>(false);

            if (enumAttributes == null || !enumAttributes.Any())
            {
                return enumObj.ToString();
            }

            return enumAttributes.First().TranslationKey;
        }

        public static string GetDescription(object enumObj)
        {
            // The lookup and fallback work as in GetTranslationKey: the first DescriptionAttribute
            // is used if present, otherwise the member's ToString text is returned.
            IEnumerable<DescriptionAttribute> enumAttributes = enumObj.GetType().GetField(enumObj.ToString())
                ?.GetCustomAttributes<DescriptionAttribute>(false);

            if (enumAttributes == null || !enumAttributes.Any())
            {
                return enumObj.ToString();
            }

            return enumAttributes.First().Description;
        }
        public static int GetZoom(object enumObj)
        {
            // This lookup has no "?." guard, so enumObj must be a defined single member. Otherwise
            // GetField returns null and the call throws.
            var enumAttributes = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes();
            if (enumAttributes.Count() == 0)
            {
                // A missing ZoomAttribute and a zoom of 0 both come back as 0, so callers cannot
                // tell the two cases apart.
                return 0;
            }
            foreach (var attribute in enumAttributes)
            {
                if (attribute is ZoomAttribute)
                {
                    var colorAttr = attribute as ZoomAttribute;
                    return colorAttr.zoom;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the red in ColorAttribute in the param.
        /// 
        /// Throws AttributeNotFoundException if not found.
        /// </summary>
        /// <param name="enumObj"></param>
        /// <returns></returns>
        public static byte GetRedFromColorAttribute(object enumObj)
        {
            // GetGreenFromColorAttribute and GetBlueFromColorAttribute repeat this lookup and
            // differ only in which channel they return. An undefined value gives a null field,
            // which leads to the first exception below.
            var enumAttributes = enumObj.GetType()
                .GetField(enumObj.ToString())
                ?.GetCustomAttributes();

            if (enumAttributes == null || enumAttributes.Count() == 0)
            {
                // Two different messages separate a member with no attributes at all from one that
                // has attributes but no ColorAttribute.
                throw new AttributeNotFoundException("Custom attributes associated with this object not found");
            }

            foreach (var attribute in enumAttributes)
            {
                if (attribute is ColorAttribute)
                {
                    var colorAttr = attribute as ColorAttribute;
                    return colorAttr.R;
                }
            }


            throw new AttributeNotFoundException("ColorAttribute assosciated with this object not found");
        }

        /// <summary>
        /// Returns the green in ColorAttribute in the param.
        /// 
        /// Throws AttributeNotFoundException if not found.
        /// </summary>
        /// <param name="enumObj"></param>
        /// <returns></returns>
        public static byte GetGreenFromColorAttribute(object enumObj)
        {
            var enumAttributes = enumObj.GetType()
                .GetField(enumObj.ToString())
                ?.GetCustomAttributes();

            if (enumAttributes == null || enumAttributes.Count() == 0)
            {
                throw new AttributeNotFoundException("Custom attributes associated with this object not found");
            }

            foreach (var attribute in enumAttributes)
            {
                if (attribute is ColorAttribute)
                {
                    var colorAttr = attribute as ColorAttribute;
                    return colorAttr.G;
                }
            }


            throw new AttributeNotFoundException("ColorAttribute assosciated with this object not found");
        }

        /// <summary>
        /// Returns the Blue in ColorAttribute in the param.
        /// 
        /// Throws AttributeNotFoundException if not found.
        /// </summary>
        /// <param name="enumObj"></param>
        /// <returns></returns>
        public static byte GetBlueFromColorAttribute(object enumObj)
        {
            var enumAttributes = enumObj.GetType()
                .GetField(enumObj.ToString())
                ?.GetCustomAttributes();

            if (enumAttributes == null || enumAttributes.Count() == 0)
            {
                throw new AttributeNotFoundException("Custom attributes associated with this object not found");
            }

            foreach (var attribute in enumAttributes)
            {
                if (attribute is ColorAttribute)
                {
                    var colorAttr = attribute as ColorAttribute;
                    return colorAttr.B;
                }
            }


            throw new AttributeNotFoundException("ColorAttribute assosciated with this object not found");
        }

        public static string GetClassImage(object enumObj)
        {
            IEnumerable<ImageAttribute> enumAttributes = enumObj.GetType().GetField(enumObj.ToString())
                ?.GetCustomAttributes<ImageAttribute>(false);

            // Returns an empty string when the ImageAttribute is missing or the field cannot be
            // found, so callers get a usable CSS class string either way.
            if (enumAttributes == null || !enumAttributes.Any())
            {
                return string.Empty;
            }

            return enumAttributes.First().CssClassName;
        }

        public static string GetActionImageClassImage(object enumObj)
        {
            IEnumerable<ActionImageAttribute> enumAttributes = enumObj.GetType().GetField(enumObj.ToString())
                ?.GetCustomAttributes<ActionImageAttribute>(false);

            if (enumAttributes == null || !enumAttributes.Any())
            {
                return string.Empty;
            }

            // This method reads CssListClassName from ActionImageAttribute, not CssClassName from
            // ImageAttribute as GetClassImage does.
            return enumAttributes.First().CssListClassName;
        }

        public static bool HasHiddenAttribute(object enumObj)
        {

            // There is no "?." guard here, so enumObj must be a defined single member. This
            // matters because the visible-list helpers call this method for every member they
            // process.
            IEnumerable<System.Attribute> enumAttributes = enumObj.GetType().GetField(enumObj.ToString())
                .GetCustomAttributes();

            foreach (var attribute in enumAttributes)
            {
                if (attribute is HiddenAttribute)
                {
                    return true;
                }
            }
            return false;
        }


        public static List<EnumImageContract<T>> GetEnumImageContractList<T>(params T[] enums) where T : struct, Enum
        {
            var enumsToProcess = enums;

            // When called with no arguments, every value of T is used, in ascending order of
            // underlying value.
            if (!enumsToProcess.Any())
            {
                enumsToProcess = GetEnumValues<T>().ToArray();
            }

            return enumsToProcess
                .Select(x =>
                    new EnumImageContract<T>(x))
                .ToList();
        }

        /// <summary>
        /// GetEnumContractList and GetVisibleEnumContractList both route to the private overload
        /// and differ only in the onlyVisible flag.
        /// </summary>
        public static List<EnumContract<T>> GetEnumContractList<T>(params T[] enums) where T : struct, Enum
        {
            return GetEnumContractList(false, enums);
        }

        public static List<EnumContract<T>> GetVisibleEnumContractList<T>(params T[] enums) where T : struct, Enum
        {
            return GetEnumContractList(true, enums);
        }

        private static List<EnumContract<T>> GetEnumContractList<T>(bool onlyVisible, params T[] enums) where T : struct, Enum
        {
            var enumsToProcess = enums;

            if (!enumsToProcess.Any())
            {
                enumsToProcess = GetEnumValues<T>().ToArray();
            }

            // The hidden filter runs after the default list has been filled in, so it also removes
            // hidden members from values that were passed in explicitly.
            if (onlyVisible)
            {
                enumsToProcess = enumsToProcess
                    .Where(v => !HasHiddenAttribute(v))
                    .ToArray();
            }

            return enumsToProcess
                .Select(x =>
                    new EnumContract<T>(x))
                .ToList();
        }
        
        /// <summary>
        /// Checks the enumObj's DispatchOwnerAttribute to see whether it should be
        /// used for the dispatch with the searchedDispatchId.
        /// </summary>
        /// <param name="enumObj"></param>
        /// <param name="searchedDispatchId"></param>
        /// <returns></returns>
        public static bool CheckIsDispatchOwner(object enumObj, int searchedDispatchId)
        {
            IEnumerable<Attribute> enumAttributes = enumObj.GetType().GetField(enumObj.ToString())
                .GetCustomAttributes();

            // Every DispatchOwnerAttribute on the member is checked, so the result is true if any
            // one of them carries searchedDispatchId.
            foreach (var attribute in enumAttributes)
            {
                if (attribute is DispatchOwnerAttribute)
                {
                    if (((DispatchOwnerAttribute)attribute).DispatchStatusId == searchedDispatchId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static AdminCategoryEnum GetImportItemCategory(object enumObj)
        {
            // The member must carry an ImportCategoryAttribute. If it does not, FirstOrDefault
            // gives null and reading AdminCategoryEnum throws.
            ImportCategoryAttribute importIgnoreAttr =
                    enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes<ImportCategoryAttribute>(false).FirstOrDefault();

            return importIgnoreAttr.AdminCategoryEnum;
        }
        /// Helpers

        public static IEnumerable<T> GetEnumValues<T>() where T : Enum
        {
            return typeof(T).GetEnumValues().Cast<T>();
        }
        public static IEnumerable<T> GetVisibleEnumValues<T>() where T : Enum
        {
            // The result is lazy, so HasHiddenAttribute runs each time the sequence is enumerated
            // rather than once here.
            return typeof(T).GetEnumValues()
                .Cast<T>()
                .Where(v => !HasHiddenAttribute(v));
        }

        private static IEnumerable<Attribute> GetAttributes(object enumObj)
        {
            // Returns null rather than throwing when the value names no field.
            return enumObj.GetType().GetField(enumObj.ToString())?.GetCustomAttributes();
        }

        public static Guid ConvertEnumValueToGuid<T>(T enumValue) where T : Enum
        {
            var tempGuid = new byte[16];
            // Convert.ToInt32 fills the first four bytes of the array and the other twelve stay
            // zero. On a little-endian machine, value 5 gives bytes 05 00 00 00, which produces
            // the Guid 00000005-0000-0000-0000-000000000000. An underlying value outside the int
            // range makes Convert.ToInt32 throw.
            BitConverter.GetBytes(Convert.ToInt32(enumValue)).CopyTo(tempGuid, 0);
            return new Guid(tempGuid);
        }

        public static string GetEnumName<T>(T? nullableValue) where T : struct, Enum
        {
            // A null input gives an empty string. Otherwise the name comes from EnumContract.
            return nullableValue.HasValue ? new EnumContract<T>(nullableValue.Value).Name : string.Empty;
        }

        public static bool IsObsolete(Enum value)
        {
            var type = value.GetType();
            // GetEnumName returns null for a value that is not a defined member. GetField(null)
            // then throws, so the value must be a defined member.
            string memberName = type.GetEnumName(value);
            return Attribute.IsDefined(type.GetField(memberName), typeof(ObsoleteAttribute));
        }
    }
}
