/*
 * Leaf for one organogram area's resources, labelled by the area's own Name and identified by
 * OrganogramAreaId.
 */
using Common.Enums.EntityEnums;
namespace DomainServices.Services.Maps.Internal.ResourceLayers;

internal class ResourceLayerOrganogramAreaResourcesOutputModel : BaseResourceLayerLeafOutputModel
{
    public override MapResourceLayerConfigurationNodeTypeEnum NodeType => MapResourceLayerConfigurationNodeTypeEnum.OrganogramAreaResources;
    
    public string Name { get; set; }

    public Guid OrganogramAreaId { get; set; }
}
