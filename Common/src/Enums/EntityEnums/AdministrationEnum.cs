/*
 * Administrative levels numbered 1 to 7, from None up to UE, each tagged with a translation key
 * and an image name.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[Symbol]
public enum AdministrationEnum
{
    [TranslationKey("SE_none")]
    [Image("se_None")]
    None = 1,

    [TranslationKey("SE_municipality_district_city")]
    [Image("se_431_community")]
    Community = 2,

    [TranslationKey("SE_district_county_level_city")]
    [Image("se_432_county")]
    County = 3,

    [TranslationKey("SE_county")]
    [Image("se_433_district")]
    District = 4,

    [TranslationKey("SE_country")]
    [Image("se_434_state")]
    State = 5,

    /// <summary>
    /// Country is 6 and UE is 7; display text comes from each TranslationKey attribute, which does
    /// not repeat the member name.
    /// </summary>
    [TranslationKey("SE_federal_republic_of_germany")]
    [Image("se_434_country")]
    Country = 6,

    [TranslationKey("SE_european_union")]
    [Image("se_435_eu")]
    UE = 7
}
