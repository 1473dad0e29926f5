/*
 * Declares queries over a mission's organogram areas. They return the areas as a flat list, as
 * lists of child ids, or as parent-to-children dictionaries. Other members build organogram filter
 * contracts from areas the caller has already loaded, either by a single area type or grouped by
 * type.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Organogram;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Resources;

public interface IResourceOrganogramSubservice
{
    /// <summary>
    /// Each key is a parent tree item DTO, so looking up by key depends on how that DTO defines
    /// equality.
    /// </summary>
    Task<Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>>> GetOrganogramAreaParentWithChildrenCollection(Guid missionId, OrganogramAreaTypeEnum organogramAreaTypeEnum);
    Task<List<Guid>> GetOrganogramAreaChildrenList(Guid missionId, Guid organogramAreaId, OrganogramAreaTypeEnum? organogramAreaTypeEnum = null);
    /// <summary>
    /// Synchronous; it works on a flat list the caller supplies, and parentId is nullable.
    /// </summary>
    List<GetOrganogramItemTreeDto> GetFlatChildrenStructureForOrganogramItem(List<GetOrganogramItemTreeDto> flatSectorStructure, Guid? parentId);
    Task<List<GetOrganogramItemTreeDto>> GetMissionOrganogramAreaFlatStructure(Guid missionId, OrganogramAreaTypeEnum? organogramAreaTypeEnum);
    List<ResourceOrganogramContract> GetResourceOrganogramsAreasByType(List<OrganogramArea> organogramAreas, OrganogramAreaTypeEnum organogramAreaType, bool addAdditionalFilterItems = false, bool showSubsectors = true);
    /// <summary>
    /// Returns one list per area type in a dictionary, and can also filter by an optional
    /// department id.
    /// </summary>
    Dictionary<OrganogramAreaTypeEnum, List<ResourceOrganogramContract>> GetFilteredResourceOrganogramsAreasByTypes(List<OrganogramArea> organogramAreas, bool addAdditionalFilterItems = false, bool showSubsectors = true, Guid? departmentIdToFilter = null);
    Task<Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>>> GetOrganogramSectorsTree(Guid missionId);
    Task<Dictionary<GetOrganogramItemTreeDto, List<GetOrganogramItemTreeDto>>> GetOrganogramStagingAreasTree(Guid missionId);
}
