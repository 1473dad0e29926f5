/*
 * Leaf for resources with no organogram area, labelled by a translation key instead of a plain
 * name.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps.Internal.ResourceLayers;

internal class ResourceLayerNoOrganogramAreaResourcesOutputModel : BaseResourceLayerLeafOutputModel
{
    public override MapResourceLayerConfigurationNodeTypeEnum NodeType => MapResourceLayerConfigurationNodeTypeEnum.NoOrganogramAreaResources;
    
    public string NameTranslationKey { get; set; }
}
