/*
 * Bundles predefined layers, group layers and group definitions; none of the three lists is
 * initialised, so each may be null.
 */
using System.Collections.Generic;
using DomainServices.Contracts.Administration.MapLayers;

namespace DomainServices.Contracts.Maps
{
    public class MapPredefinedLayersAndGroupsContract
    {
        public List<MapPredefinedLayerContract> Layers { get; set; }
        public List<MapPredefinedLayerContract> GroupLayers { get; set; }
        public List<GetMapPredefinedLayerGroupContract> Groups { get; set; }
    }
}
