/*
 * Carries one resource's FMS row within a mission: identifiers, working and mission status, staff
 * counts and the time reached for each FMS status. Actual counts are nullable while nominal counts
 * always have a value, so callers can tell entered values from defaults. FormatTimestamp renders
 * any of the nullable times, and Copy duplicates the row.
 */
using Common.DateTimeCommon;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourcesFMSContract
{
    public Guid MissionId { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid ResourceId { get; set; }

    public string ExternalId { get; set; }
    public ResourceWorkingStatusEnum ResourceWorkingStatus { get; set; }
    public ResourceMissionStatusEnum ResourceMissionStatusEnum { get; set; }
    public DateTime? ResourceWorkingStatusDate { get; set; }
    public DateTime? StartDate { get; set; }

    public string Name { get; set; }
    public int? YearId { get; set; }

    //fms
    public FMSResourceStatusEnum? FMSResourceStatus { get; set; }
    /// <summary>
    /// Null means no actual count was entered for this resource.
    /// </summary>
    public int? ActualGroupLeaderCount { get; set; }
    public int? ActualStaffCount { get; set; }
    public int? ActualResourceLeaderCount { get; set; }
    public int? ActualScbaCount { get; set; }
    public int NominalGroupLeaderCount { get; set; }
    public int NominalStaffCount { get; set; }
    public int NominalResourceLeaderCount { get; set; }
    public int NominalScbaCount { get; set; }
    public ResourceStaffContract Staff { get; set; }

    public DateTime? FMSStatusAlarmed { get; set; }
    public DateTime? FMSStatusMarch { get; set; }
    public DateTime? FMSStatusArrived { get; set; }
    public DateTime? FMSStatusFinished { get; set; }
    public DateTime? FMSStatusStation { get; set; }
    
    public DateTime? InMissionFMSStatusDate { get; set; }
    
    public DateTime AlarmDate { get; set; }

    //mission specific
    public string MissionAssignmentCode { get; set; }
    public bool IsParentMission { get; set; }

    public bool HasFmsHistory { get; set; }
    
    public string MissionDispatchNumber { get; set; }
    
    #region Timestamps

    /// <summary>
    /// Converts to local time before formatting with TIME_FORMAT; a missing value becomes an empty
    /// string, not null.
    /// </summary>
    public string FormatTimestamp(DateTime? datetime) => datetime.HasValue ? datetime.Value.ToLocalTime().ToString(DateTimeConsts.TIME_FORMAT) : "";
    
    #endregion

    #region Copy
    
    /// <summary>
    /// MemberwiseClone is shallow: the copy shares the same Staff instance, so changing the copy's
    /// Staff also changes the original's.
    /// </summary>
    public GetResourcesFMSContract Copy() => (GetResourcesFMSContract)this.MemberwiseClone();

    #endregion
}
