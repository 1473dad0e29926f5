namespace Common.Enums.EntityEnums;

/// <summary>
/// Mission resource properties whose changes are written to the mission resource history. The
/// member name must equal the MissionResource property name (MissionResourceHistoryProvider
/// matches by name). Numbers follow migration MissionResourceFieldEnum; 4 and 5 were removed.
/// </summary>
public enum MissionResourceFieldEnum
{
    ResourceWorkingStatusEnum = 0,
    ResourceMissionStatusEnum = 1,
    OrganogramAreaId = 2,
    IsOrganogramAreaLeadingResource = 3,
    MapAddress = 6,
    InMissionFMSStatusEnum = 7,
    AlarmDate = 8,
    FMSStatusMarch = 9,
    FMSStatusArrived = 10,
    FMSStatusFinished = 11,
    FMSStatusStation = 12,
}
