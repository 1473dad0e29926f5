/*
 * Declares resource queries: lists, paged lists and single lookups of resources and mission
 * resources, usage information, a uniqueness check on name and service type, and map and cockpit
 * views. Map queries are split into mission resources, addressed by map id, and preconfigured
 * resources, addressed by mission only.
 */
using MiviZo.Controllers.Mission;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Contracts.MapObjects.Resources;

namespace DomainServices.Interfaces.Mission;

public interface IResourceQueryingService
{
    Task<GetResourceListContract> GetResources(GetResourceListSearchContract getResourceListSearchContract);

    Task<GetResourceStatusListContract> GetResourcesByMissionStatus(GetResourceStatusSearchContract getResourceStatusSearchContract);

    Task<List<GetResourceContract>> GetResourcesByOrganogramId(Guid organogramId);

    Task<GetResourceContract> GetResourceById(Guid resourceId);

    Task<List<ResourceMainDataContract>> GetResourcesByMissionId(Guid missionId);

    Task<List<MissionResourceMainDataContract>> GetMissionResourcesByMissionId(Guid missionId);

    /// <summary>
    /// Usage information for one resource. The three optional ids default to null, so callers can
    /// narrow by template or exclude or select missions only when needed.
    /// </summary>
    Task<GetResourceUsageContract> GetUsageInformation(Guid resourceId, Guid? resourceGroupTemplteId = null, Guid? execludedMissionId = null, Guid? currentMissionId = null);

    Task<List<NonGroupMissionResourcesContract>> GetEditFormMissionResourcesByMissionId(Guid missionId, Guid missionResourceId);

    /// <summary>
    /// Takes an optional resource id that is excluded from the check.
    /// </summary>
    Task<bool> IsNameAndServiceTypeAlreadyUsed(string resourceName, global::Common.Enums.EntityEnums.ResourceServicesEnum serviceType, Guid? excludeResourceId);

    Task<GetResourcesForMapContract> GetResourcesForMap(Guid missionId, global::Common.Enums.EntityEnums.ResourceServicesEnum serviceType, string phrase, Guid mapId);

    Task<GetResourceMarkerContract> GetResourceForMap(Guid missionId, Guid mapId, Guid missionResourceId);

    Task<IEnumerable<ResourceMainDataContract>> GetPreconfiguredResourcesForMap(Guid missionId, global::Common.Enums.EntityEnums.ResourceServicesEnum serviceType, string phrase);

    Task<ResourceMainDataContract> GetPreconfiguredResourceForMap(Guid missionId, Guid resourceId);

    /// <summary>
    /// isGroupingResource defaults to false when omitted.
    /// </summary>
    Task<ResourceMarkerDto> GetResourceMarkerById(Guid resourceId, Guid missionId, Guid mapId, bool isGroupingResource = false);

    Task<GetResourcesForCockpitContract> GetResourcesForCockpit(Guid missionId);

    /// <summary>
    /// A batch overload keyed by mission resource ids that pairs resource entities with their usage
    /// information.
    /// </summary>
    Task<List<Tuple<DomainModel.Entitites.Resource, GetResourceUsageContract>>> GetUsageInformation(IEnumerable<Guid> missionResourceIds);

    Task<ResourcesPagedMainDataContract> GetPagedResources(GetResourceSearchContract resourceFilterContract);
}
