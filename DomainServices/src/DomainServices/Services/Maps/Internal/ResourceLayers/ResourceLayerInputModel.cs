/*
 * One flat input node shape for every node type, in which MissionStatus and OrganogramAreaId are
 * nullable, unlike in the typed output models.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps.Internal.ResourceLayers;

internal class ResourceLayerInputModel
{
    public MapResourceLayerConfigurationNodeTypeEnum NodeType { get; set; }
    
    public ResourceMissionStatusEnum? MissionStatus { get; set; }
    
    public Guid? OrganogramAreaId { get; set; }
    
    public bool IsVisible { get; set; }

    public int Transparency { get; set; }
}
