/*
 * Organizations a license can name, each with a translation key except Administration, which
 * OrganizationEnumHelper turns into ResourceServicesEnum.Other.
 */
using Common.Attributes;

namespace Licensing.Enums;

/// <summary>
/// Contains all organizations defined for a license.
/// </summary>
[GenerateClientEnum]
public enum OrganizationEnum
{
    [TranslationKey("OrganizationEnum_ARMY")]
    ARMY = 1,

    [TranslationKey("OrganizationEnum_EMS")]
    EMS = 2,

    /// <summary>
    /// The key is spelled Fire, not FIRE.
    /// </summary>
    [TranslationKey("OrganizationEnum_Fire")]
    FIRE = 3,

    [TranslationKey("OrganizationEnum_OTHER")]
    OTHER = 4,

    [TranslationKey("OrganizationEnum_POLICE")]
    POLICE = 5,

    [TranslationKey("OrganizationEnum_USAR")]
    USAR = 6,

    Administration = 7,
}
