/*
 * Declares building staff contracts for one or many mission resources and for organogram items,
 * and setting a mission resource's actual crew.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Resources;

namespace DomainServices.Interfaces.Resources;

public interface IResourceStaffSubservice
{
    ResourceStaffContract GetResourceListStaffContract(List<GetResourceStaffDto> missionResources);
    ResourceStaffContract GetResourceStaffContract(GetResourceStaffDto missionResource);
    Task<Dictionary<Guid, ResourceStaffContract>> GetResourceStaffContractForOrganogram(List<Guid> organogramItemIds, Guid missionId, bool withChildren = true);
    /// <summary>
    /// The only void member; it works on the passed entity and returns no Task.
    /// </summary>
    void SetActualCrew(MissionResource missionResource, ActualResourceCrewSizeContract resourceCrewSize);
}
