namespace Common.Enums.EntityEnums;

/// <summary>
/// Mission properties whose changes are written to the mission history. The member name must
/// equal the Mission property name (MissionHistoryProvider matches by name).
/// </summary>
public enum MissionFieldEnum
{
    MissionState = 1,
}
