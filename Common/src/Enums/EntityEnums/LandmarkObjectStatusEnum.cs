/*
 * Defines three states, Operating, Planned and Construction, numbered 1 to 3, each with a
 * LandmarkObjectStatus translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum LandmarkObjectStatusEnum
{
    [TranslationKey("LandmarkObjectStatus_Operating")]
    Operating = 1,

    [TranslationKey("LandmarkObjectStatus_Planned")]
    Planned = 2,

    [TranslationKey("LandmarkObjectStatus_Construction")]
    Construction = 3,
}
