/*
 * One node in a tree of predefined layer groups, linked upward by ParentId and downward by
 * Children, with Order for sorting among siblings. It implements IItemWithChildren,
 * IItemWithParent and IOrderedEntity.
 */
using Common.Interfaces;

namespace DomainServices.Contracts.Administration.MapLayers
{
    public class GetMapPredefinedLayerGroupContract : IItemWithChildren<GetMapPredefinedLayerGroupContract>, IItemWithParent, IOrderedEntity
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
        public int Order { get; set; }
        public Guid? ParentId { get; set; }
        public string? Type { get; set; }
        public bool? LoadAutomaticallyOnMap { get; set; }
        public AddEditMapPredefinedLayerContract layer { get; set; }
        public List<GetMapPredefinedLayerGroupContract> LayersAsGroups { get; set; }
        public List<GetMapPredefinedLayerGroupContract> Children { get; set; }
    }
}
