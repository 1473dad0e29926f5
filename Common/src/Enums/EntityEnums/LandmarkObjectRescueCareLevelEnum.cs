/*
 * Defines three care levels, Level1 to Level3, whose values 1 to 3 and key suffixes match their
 * level numbers.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum LandmarkObjectRescueCareLevelEnum
{
    [TranslationKey("LandmarkObjectRescueCareLevelEnum_1")]
    Level1 = 1,

    [TranslationKey("LandmarkObjectRescueCareLevelEnum_2")]
    Level2 = 2,

    [TranslationKey("LandmarkObjectRescueCareLevelEnum_3")]
    Level3 = 3,
}
