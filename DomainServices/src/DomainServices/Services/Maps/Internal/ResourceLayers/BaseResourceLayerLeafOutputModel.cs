/*
 * Common shape of the leaf nodes held in Children under a resource status node, with each subclass
 * fixing NodeType.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps.Internal.ResourceLayers;

internal abstract class BaseResourceLayerLeafOutputModel
{
    public abstract MapResourceLayerConfigurationNodeTypeEnum NodeType { get; }
    
    public ResourceMissionStatusEnum MissionStatus { get; set; }
    
    public bool IsVisible { get; set; }

    public int Transparency { get; set; }
}
