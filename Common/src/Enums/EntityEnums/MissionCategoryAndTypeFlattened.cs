using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// One value per category and type pair offered when a mission is created or edited; see
/// MissionCategoryAndTypeHelper for the mapping to the two source values.
/// </summary>
[GenerateClientEnum]
public enum MissionCategoryAndTypeFlattened
{
    [TranslationKey("Enum_MissionType_Standard")]
    Mission_Standard = 1,
    [TranslationKey("Enum_MissionType_SpecialOperation")]
    Mission_SpecialOperation = 2,
    [TranslationKey("Enum_MissionType_Fire")]
    Mission_Fire = 3,
    [TranslationKey("Enum_MissionType_Technical")]
    Mission_Technical = 4,
    [TranslationKey("Enum_MissionType_Hazmat")]
    Mission_Hazmat = 5,
    [TranslationKey("Enum_MissionType_EMS")]
    Mission_EMS = 6,
    [TranslationKey("Enum_MissionType_Other")]
    Mission_Other = 7,
    [TranslationKey("Enum_MissionType_Training")]
    Mission_Training = 8,
    [TranslationKey("Enum_MissionType_Import")]
    Mission_Import = 9,
    [TranslationKey("Enum_MissionCategory_MissionTemplate")]
    Mission_Template = 10,
    [TranslationKey("Enum_MissionCategory_Simulation")]
    Simulation_Standard = 11,
}
