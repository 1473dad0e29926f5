/*
 * Holds the search and paging criteria for resources in a mission. By default it asks for the
 * first page of 15 with empty search text and empty equipment and exclusion lists, covering all
 * service types. MissionIdsToInclude and FMSStatuses have no initializer and start null.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceSearchContract
{
    public Guid MissionId { get; set; }
    
    public Guid? DepartmentId { get; set; }

    public int Skip { get; set; } = 0;
    
    public int Take { get; set; } = 15;

    public string SearchText { get; set; } = string.Empty;
    
    public List<Guid> EquipmentIds { get; set; } = new();

    public List<Guid> ExceptionResourceGroupTemplateIds { get; set; } = new();

    public bool OwnResourcesOnly { get; set; } = false;

    public bool OwnDepartmentOnly { get; set; } = false;

    public List<Guid> MissionIdsToInclude { get; set; }

    public bool FilterAvailableResources { get; set; } = false;

    public bool FilterOnlyGroupedResources { get; set; } = false;

    public List<FMSResourceStatusEnum> FMSStatuses { get; set; }

    public bool IsMultiMission { get; set; } = false;

    public ResourceServicesEnum ServiceType { get; set; } = ResourceServicesEnum.All;
}
