/*
 * Holds the filter for listing resource statuses in one mission area. The non-nullable Type falls
 * back to the enum's zero value when not set. The remaining fields narrow by status, service or
 * text, or add doctor, transport and subsector resources.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourceStatusSearchContract
{
    public Guid MissionId { get; set; }
    
    public Guid? AreaId { get; set; }
    
    public ResourceOrganogramFilterTypeEnum Type { get; set; }

    public ResourceMissionStatusEnum? ResourceMissionStatus { get; set; }

    public ResourceServicesEnum? ResourceService { get; set; }

    public string Query { get; set; }

    public bool ShowDoctorResources { get; set; }

    public bool ShowTransportResources { get; set; }

    public bool ShowSubsectorsResources { get; set; }
}
