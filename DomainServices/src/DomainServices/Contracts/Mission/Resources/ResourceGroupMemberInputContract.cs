/*
 * Input for a group member that may already have a mission resource id; GetResource builds a new
 * Resource entity from inherited fields.
 */
using System;
using DomainModel.Entitites;
using Interfaces.CommonServices;

namespace DomainServices.Contracts.Mission.Resources;

public class ResourceGroupMemberInputContract : ResourceContract, IResolveNoneExistsDependenciesContract, IRemovePropertyValueContract
{
    public Guid? MissionResourceId { get; set; }

    /// <summary>
    /// A missing nominal crew maps each nominal count to 0, unlike GetMissionResource, which leaves
    /// the Max counts null; FMSStatus becomes the resource's FMSStatusEnum.
    /// </summary>
    public Resource GetResource()
    {
        return new Resource()
        {
            FMSStatusEnum = FMSStatus,
            Name = Name,
            RadioCall = RadioCall,
            RadioChannelId = RadioChannel,
            Email = Email,
            NominalGroupLeaderCount = NominalResourceCrewSize?.GroupLeaderCount ?? 0,
            NominalScbaCount = NominalResourceCrewSize?.SCBACount ?? 0,
            NominalStaffCount = NominalResourceCrewSize?.StaffCount ?? 0,
            NominalResourceLeaderCount = NominalResourceCrewSize?.ResourceLeaderCount ?? 0,
            ServiceType = ServiceType,
            ResourceTypeId = ResourceType,
            SymbolId = Symbol,
            Mobile = Mobile,
            Phone = Phone,
            IsGroupingResource = IsGroupingResource,
            DistrictId = DistrictId
        };
    }
}
