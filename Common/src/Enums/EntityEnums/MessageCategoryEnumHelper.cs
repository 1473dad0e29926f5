using System.Collections.Immutable;
using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageCategoryEnum. Cannot use extension methods because I want to use MessageCategoryEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageCategoryEnumHelper {

    /// <summary>
    /// The property builds a new array on every read.
    /// </summary>
    public static MessageCategoryEnum[] MessageCategoriesWithoutNumbering => new MessageCategoryEnum[] {
        MessageCategoryEnum.SimulationTimerStatus
    };

    public readonly struct MessageCategoryFilterOptions
    {
        public bool IsVisible { get; }
        public bool IsEnabledByDefault { get; }
        public string LicenseFeatureName { get; }

        public MessageCategoryFilterOptions(bool isVisible, bool isEnabledByDefault, string licenseFeatureName = "")
        {
            IsVisible = isVisible;
            IsEnabledByDefault = isEnabledByDefault;
            LicenseFeatureName = licenseFeatureName;
        }
    }

    /// <summary>
    /// Takes object so any enum can be passed. The exact field name must exist or the
    /// null-forgiving access throws. When the member has no OverviewFilterOptionsAttribute, it is
    /// hidden and off, with an empty feature name.
    /// </summary>
    public static MessageCategoryFilterOptions GetOverviewFilterOptions(object enumObj)
    {
        var attrs = enumObj.GetType().GetField(enumObj.ToString())!.GetCustomAttributes(false);
        var attr = attrs.FirstOrDefault(atr => atr is OverviewFilterOptionsAttribute) as OverviewFilterOptionsAttribute;
        return attr != null
            ? new MessageCategoryFilterOptions(attr.IsVisible, attr.IsEnabledByDefault, attr.LicenseFeatureName)
            : new MessageCategoryFilterOptions(false, false);
    }

    /// <summary>
    /// In the past, all messages got numbered with a separate counter per messageCategory, but for some reason this is not desired.
    /// Introduction of this list to keep track of all messageCategories that should be number based on it's messageCategory.
    /// When a new messageCategory is introduced that is NOT part of this list; it gets numbered, because it's assumed that's the desired behaviour.
    ///
    /// In order to easily check this now, we can use this method.
    /// </summary>
    public static bool ShouldNumberMessageByCategory(MessageCategoryEnum messageCategoryToCheck)
    {
        // Categories are numbered by default. Only the members of
        // MessageCategoriesWithoutNumbering are excluded.
        return !MessageCategoriesWithoutNumbering.Contains(messageCategoryToCheck);
    }
}
