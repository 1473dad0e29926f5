namespace Common.Enums.EntityEnums;

/// <summary>
/// The column a mission list is sorted by; see MissionQueryingService for the sort expression of
/// each column. The values start at 1, so a default value of 0 matches no sort column.
/// </summary>
public enum MissionFilterSortColumn
{
    Date = 1,
    RegistrationNumber = 2,
    CreatedBy = 3,
    DispatchNumber = 4,
    Keyword = 5,
    Disposition = 6,
    Details = 7,
    NotifiedDepartment = 8,
    MissionType = 9,
    MissionState = 10,
    City = 11,
    DateCreated = 12,
    DateModified = 13,
    SimulationStartDate = 14,
    DefaultMissionSort = 15,
    MapAddress = 16,
    ShareStatus = 17,
}
