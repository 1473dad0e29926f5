/*
 * Describes one selectable symbol category with a translated name, a default flag and an optional
 * resource services value. Equality and hashing depend only on the category enum Value, so two
 * instances with different names or flags count as equal in sets and dictionaries.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Map.Symbol
{
    public class SelectableSymbolCategoryContract : EnumImageContract<SelectableSymbolCategoryEnum>, IEquatable<SelectableSymbolCategoryContract>
    {
        public ResourceServicesEnum? ResourceServicesEnum { get; private set; }

        public string TranslatedName { get; private set; }

        public bool IsDefault { get; private set; }

        public bool IsDefaultForResourceServicesEnum { get; set; }

        public SelectableSymbolCategoryContract(SelectableSymbolCategoryEnum selectableCategory, ResourceServicesEnum? resourceServicesEnum, string translatedSelectableSymbolCategoryName, bool isDefault) : base(selectableCategory)
        {
            // A value that is not a defined member of the enum is dropped, so ResourceServicesEnum
            // stays null rather than holding an out-of-range number.
            if (resourceServicesEnum.HasValue && Enum.IsDefined(typeof(ResourceServicesEnum), resourceServicesEnum))
            {
                ResourceServicesEnum = resourceServicesEnum;
            }

            TranslatedName = translatedSelectableSymbolCategoryName;
            IsDefault = isDefault;
        }

        /// <summary>
        /// Compares only Value, matching GetHashCode below so equal instances hash alike.
        /// </summary>
        public bool Equals(SelectableSymbolCategoryContract other)
        {
            return Value == other.Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
