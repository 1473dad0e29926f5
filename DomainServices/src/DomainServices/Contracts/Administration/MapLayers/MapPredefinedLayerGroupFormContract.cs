/*
 * Data for the layer group edit form: the group's own fields and parent, the layers already in it,
 * and the layers that could be added.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.MapLayers
{
    public class MapPredefinedLayerGroupFormContract
    {
        public Guid Id { get; set; }
        public Guid? ParentId { get; set; }
        public string Name { get; set; }
        public bool? LoadAutomaticallyOnMap { get; set; }
        public List<MapPredefinedLayerGroupMember> Members { get; set; }
        public List<MapPredefinedLayerGroupPotentialMember> AvailableLayers { get; set; }
        public class MapPredefinedLayerGroupPotentialMember
        {
            public Guid Id { get; set; }
            public string Name { get; set; }
            public string Url { get; set; }
            public string FileName { get; set; }
            public string UrlLayerType { get; set; }
            public PredefinedMapLayerTypeEnum LayerType { get; set; }
        }
        /// <summary>
        /// A member is a potential member plus its Order within the group, so one layer shape
        /// serves both the member list and the available list.
        /// </summary>
        public class MapPredefinedLayerGroupMember : MapPredefinedLayerGroupPotentialMember
        {
            public int Order { get; set; }
        }
    }
}
