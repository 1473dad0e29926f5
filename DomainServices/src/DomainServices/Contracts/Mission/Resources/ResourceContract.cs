/*
 * Mission-level resource input that adds FMS, mission and working status, organogram area,
 * district, group template, alarm and timing fields to the base resource data. GetMissionResource
 * turns it into a new MissionResource entity for the given resource, mission and grouping ids. The
 * nominal crew goes into the Max counts and the current crew into the Actual counts. ExternalId is
 * marked RemoveValue, while DistrictId and ResourceGroupTemplateId carry ResolveIfNotExists.
 */
using System;
using Attributes;
using Common.Attributes.Validation;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Interfaces.CommonServices;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceContract : ResourceMainDataContract, IRemovePropertyValueContract
{
    public FMSResourceStatusEnum? FMSStatus { get; set; }
    public ResourceDataSourceEnum? ResourceFMSDataSource { get; set; }
    public ResourceMissionStatusEnum MissionStatus { get; set; }
    public ResourceWorkingStatusEnum WorkingStatus { get; set; }
    public Guid? OrganogramArea { get; set; }

    public bool IsMissionOrganogramAreaReasource { get; set; } = false;
    public Guid? ChildMissionTobeAddedTo { get; set; } = null;
    public DateTime? PlannedArrivalTime { get; set; }

    [ResolveIfNotExists(Enums.ResolveTypeEnum.District)]
    public Guid? DistrictId { get; set; }

    [ResolveIfNotExists(Enums.ResolveTypeEnum.ResourceGroupTemplate)]
    public Guid? ResourceGroupTemplateId { get; set; }
    [RemoveValue]
    public string ExternalId { get; set; }
    public bool IsOrganogramAreaLeadingResource { get; set; }
    public DateTime? AlarmDate { get; set; }
    public DateTime? SimulationDate { get; set; }
    public int ActivityDurationInMinutes { get; set; }
    /// <summary>
    /// Each Max or Actual count is null when its crew size object is null, because the
    /// null-conditional yields null rather than 0. Several fields used here, such as Mobile,
    /// Location, ExternalTimestamp and TelemetryId, are inherited rather than declared in this
    /// class.
    /// </summary>
    public MissionResource GetMissionResource(Guid resourceId, Guid missionId, Guid? groupingMissionResourceId)
    {
        // OrganogramAreaId is kept only for Mission or Finished status or when
        // IsMissionOrganogramAreaReasource is set; any other status stores null even if
        // OrganogramArea was given. MissionActivityStartDate is the current UTC time at conversion
        // for those same two statuses, otherwise null. IsVisibleOnMap is true only when Location
        // exists with both map coordinates. PlannedArrivalTime keeps just its time of day, so
        // 14:00 on any day is stored as 14:00.
        return new MissionResource
        {
            ResourceId = resourceId,
            MissionId = missionId,
            MaxGroupLeaderCount = NominalResourceCrewSize?.GroupLeaderCount,
            MaxScbaCount = NominalResourceCrewSize?.SCBACount,
            MaxStaffCount = NominalResourceCrewSize?.StaffCount,
            MaxResourceLeaderCount = NominalResourceCrewSize?.ResourceLeaderCount,
            ActualGroupLeaderCount = ResourceCrewSize?.GroupLeaderCount,
            ActualScbaCount = ResourceCrewSize?.SCBACount,
            ActualStaffCount = ResourceCrewSize?.StaffCount,
            ActualResourceLeaderCount = ResourceCrewSize?.ResourceLeaderCount,
            ResourceMissionStatusEnum = MissionStatus,
            ResourceWorkingStatusEnum = WorkingStatus,
            RadioChannelId = RadioChannel,
            Name = Name,
            SymbolId = Symbol,
            Mobile = Mobile,
            Phone = Phone,
            Email = Email,
            IsGroupingResource = IsGroupingResource,
            PlannedArrivalTime = PlannedArrivalTime?.TimeOfDay,
            GroupingMissionResourceId = groupingMissionResourceId,
            OrganogramAreaId = MissionStatus == ResourceMissionStatusEnum.Mission
                               || MissionStatus == ResourceMissionStatusEnum.Finished
                               || IsMissionOrganogramAreaReasource

                ? OrganogramArea
                : null,
            MissionActivityStartDate = (MissionStatus == ResourceMissionStatusEnum.Mission
                                        || MissionStatus == ResourceMissionStatusEnum.Finished)
                                        ? DateTime.UtcNow
                                        : null,
            DistrictId = DistrictId,
            ResourceGroupTemplateId = ResourceGroupTemplateId,
            IsGroupLeadingResource = IsGroupLeadingResource,
            IsVisibleOnMap = Location != null && Location.MapLatitude != null && Location.MapLongitude != null,
            Information = Information,
            IsTransportResource = IsTransportResource,
            IsDoctorResource = IsDoctorResource,
            RadioCall = RadioCall,
            ExternalTimestamp = ExternalTimestamp,
            AlarmDate = AlarmDate,
            IsOrganogramAreaLeadingResource = IsOrganogramAreaLeadingResource,
            InMissionFMSStatusEnum = FMSStatus,
            InMissionFMSStatusDate = FMSStatusTimestamp,
            MissionAssignmentCode = MissionAssignmentCode,
            ResourceTypeId = ResourceType,
            TelemetryId = TelemetryId,
            AwareMappingId = AwareMappingId
        };
    }
}
