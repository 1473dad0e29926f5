namespace Common.Enums.EntityEnums;

/// <summary>
/// The type of an organogram area. Mission is an area that stands for a linked (child) mission
/// (MissionAsOrganogramArea); Group areas show only their own staff and are left out of strength
/// totals.
/// </summary>
public enum OrganogramAreaTypeEnum
{
    Command = 1,
    Sector = 2,
    Staging = 3,
    Dispatch = 4,
    Subsector = 5,
    Subitem = 6,
    Mission = 7,
    Enforcement = 8,
    Group = 9,
}
