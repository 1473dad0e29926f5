using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The type of a mission. Numbers match the gRPC wire values (020 MissionTypeEnum), where 0 is
/// the undefined type.
/// </summary>
[TranslationKey("Enum_MissionType")]
[GenerateClientEnum]
public enum MissionTypeEnum
{
    /// <summary>
    /// No type chosen (for example an alarm keyword without a mission type).
    /// </summary>
    NotSet = 0,
    [TranslationKey("Enum_MissionType_Standard")]
    Standard = 1,
    [TranslationKey("Enum_MissionType_SpecialOperation")]
    SpecialOperation = 2,
    [TranslationKey("Enum_MissionType_Fire")]
    Fire = 3,
    [TranslationKey("Enum_MissionType_Technical")]
    Technical = 4,
    [TranslationKey("Enum_MissionType_Hazmat")]
    Hazmat = 5,
    [TranslationKey("Enum_MissionType_EMS")]
    EMS = 6,
    [TranslationKey("Enum_MissionType_Other")]
    Other = 7,
    [TranslationKey("Enum_MissionType_Training")]
    Training = 8,
    [TranslationKey("Enum_MissionType_Import")]
    Import = 9,
}
