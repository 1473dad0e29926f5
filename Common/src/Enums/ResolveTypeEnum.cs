/*
 * Kinds of entity that ResolveIfNotExistsAttribute can name, numbered explicitly from 0 for User
 * to 14.
 */
namespace Enums;

public enum ResolveTypeEnum
{
    User = 0,
    Role = 1,
    MissionPriority = 2,
    Department = 3,
    RadioChannel = 4,
    ResourceType = 5,
    AlarmKeyword = 6,
    Symbol = 7,
    Mission = 8,
    VictimTriageLocation = 9,
    LandmarkObject = 10,
    ResourceGroupTemplate = 11,
    Personnel = 12,
    District = 13,
    SpecialEquipment = 14
}
