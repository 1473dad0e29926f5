using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The category of a mission. Numbers match the gRPC wire values (020 MissionCategoryEnum);
/// value 2 is unused.
/// </summary>
[TranslationKey("Enum_MissionCategory")]
[GenerateClientEnum]
public enum MissionCategoryEnum
{
    [TranslationKey("Enum_MissionCategory_Standard")]
    Mission = 1,
    [TranslationKey("Enum_MissionCategory_Simulation")]
    Simulation = 3,
    [TranslationKey("Enum_MissionCategory_Els")]
    Els = 4,
    [TranslationKey("Enum_MissionCategory_MissionTemplate")]
    MissionTemplate = 5,
    [TranslationKey("Enum_MissionCategory_OrganogramTemplate")]
    OrganogramTemplate = 6,
    [TranslationKey("Enum_MissionCategory_SimulationTemplate")]
    SimulationTemplate = 7,
}
