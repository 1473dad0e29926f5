/*
 * Node for the resources in one mission status, holding its leaves in Children; it does not derive
 * from the leaf base, and its NodeType is always ResourcesInStatus.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps.Internal.ResourceLayers;

internal class ResourceLayerResourcesInStatusOutputModel
{
    public MapResourceLayerConfigurationNodeTypeEnum NodeType => MapResourceLayerConfigurationNodeTypeEnum.ResourcesInStatus;
    
    public ResourceMissionStatusEnum MissionStatus { get; set; }
    
    public string NameTranslationKey { get; set; }

    public bool IsVisible { get; set; }

    public int Transparency { get; set; }

    public IEnumerable<BaseResourceLayerLeafOutputModel> Children { get; set; }
}
