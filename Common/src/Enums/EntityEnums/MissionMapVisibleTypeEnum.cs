namespace Common.Enums.EntityEnums;

/// <summary>
/// How a mission is drawn on the map; see MissionMapVisibleTypeEnumHelper.
/// </summary>
public enum MissionMapVisibleTypeEnum
{
    Mission = 1,
    ELS = 2,
}
