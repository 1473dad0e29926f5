/*
 * Returns one mission's resources split into four status lists (available, staging, mission,
 * finished), each with a staff total. The filter data for the view rides along with them: sectors,
 * stagings, statuses, FMS statuses, service and service permissions. The constructor starts the
 * lists empty. The staff contracts are left null and must be assigned before SumStaff is read.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Mission.Resources;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceListContract
{

    public List<GetResourceContract> AvailableResources { get; set; }

    public List<GetResourceContract> StagingResources { get; set; }

    public List<GetResourceContract> MissionResources { get; set; }

    public List<GetResourceContract> FinishedResources { get; set; }

    public List<ResourceOrganogramContract> Sectors { get; set; }
    
    public List<ResourceOrganogramContract> Stagings { get; set; }

    /// <summary>
    /// The internal setter lets only code in this assembly replace the list; outside code can still
    /// add to it.
    /// </summary>
    public List<ResourceMissionStatusResourceContract> MissionStatuses { get; internal set; }

    public ResourceStaffContract AvailableStaff { get; set; }

    public ResourceStaffContract MissionStaff { get; set; }

    public ResourceStaffContract StagingStaff { get; set; }

    public ResourceStaffContract FinishedStaff { get; set; }

    /// <summary>
    /// Recomputed on every read from available, mission and staging staff; finished staff is left
    /// out. Each of the three must be non-null or this throws. Example: SCBA values 2, 3 and 1 give
    /// 6, and IsNominalStaff is true if any one of the three is nominal.
    /// </summary>
    public ResourceStaffContract SumStaff =>
        new()
        {
            ScbaValue = AvailableStaff.ScbaValue + MissionStaff.ScbaValue + StagingStaff.ScbaValue,
            GroupLeaderCount = AvailableStaff.GroupLeaderCount + MissionStaff.GroupLeaderCount + StagingStaff.GroupLeaderCount,
            LeaderCount = AvailableStaff.LeaderCount + MissionStaff.LeaderCount + StagingStaff.LeaderCount,
            StaffCount =  AvailableStaff.StaffCount + MissionStaff.StaffCount + StagingStaff.StaffCount,
            IsNominalStaff = AvailableStaff.IsNominalStaff || MissionStaff.IsNominalStaff || StagingStaff.IsNominalStaff
        };

    public List<EnumImageContract<FMSResourceStatusEnum>> FMSStatuses { get; set; }
    
    public List<EnumImageContract<FMSResourceStatusEnum>> FMSStatusesShouldChangeToPreviousValue { get; set; }

    public ResourceServicesEnum Service { get; set; }

    public List<ResourceServiceTypePermissionsContract> ResourceServiceTypePermissions { get; set; }

    public IList<MissionRelatedResourceDto> DetailsViewData { get; set; }

    /// <summary>
    /// FMSStatusesShouldChangeToPreviousValue and DetailsViewData are not set here and stay null
    /// until assigned.
    /// </summary>
    public GetResourceListContract()
    {
        AvailableResources = [];
        StagingResources = [];
        MissionResources = [];
        FinishedResources = [];
        Sectors = [];
        Stagings = [];
        MissionStatuses = [];
        FMSStatuses = [];
        ResourceServiceTypePermissions = [];
    }
}
