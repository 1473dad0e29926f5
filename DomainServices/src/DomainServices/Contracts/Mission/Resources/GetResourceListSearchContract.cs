/*
 * Holds the filter criteria for loading one mission's resource list. Callers can filter by status,
 * service, sector or staging (each with its own filter type) and a text query. Flags add doctor,
 * transport and subsector resources, plus multi-mission and details-view modes.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceListSearchContract
{
    public Guid MissionId { get; set; }

    public ResourceMissionStatusEnum? ResourceMissionStatus { get; set; }

    public ResourceServicesEnum? ResourceService { get; set; }

    public Guid? SectorId { get; set; }

    public ResourceOrganogramFilterTypeEnum? SectorFilterType { get; set; }
    
    public Guid? StagingId { get; set; }
    
    public ResourceOrganogramFilterTypeEnum? StagingFilterType { get; set; }

    public string Query { get; set; }
    
    public bool ShowDoctorResources { get; set; }

    public bool ShowTransportResources { get; set; }
    
    public bool ShowSubsectorsResources { get; set; }

    public bool IsMultiMission { get; set; }

    public bool IsDetailsView { get; set; } = false;
}
