/*
 * Top of the resource layer tree, with exactly three status branches (Available, Staging and
 * Mission) held as named properties instead of a list, plus the root's own label, visibility and
 * transparency.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps.Internal.ResourceLayers;

internal class ResourceLayerRootOutputModel
{
    public ResourceLayerResourcesInStatusOutputModel Available { get; set; }
    
    public ResourceLayerResourcesInStatusOutputModel Staging { get; set; }
    
    public ResourceLayerResourcesInStatusOutputModel Mission { get; set; }
    
    public MapResourceLayerConfigurationNodeTypeEnum NodeType => MapResourceLayerConfigurationNodeTypeEnum.Root;
    
    public string NameTranslationKey { get; set; }

    public bool IsVisible { get; set; }

    public int Transparency { get; set; }
}
