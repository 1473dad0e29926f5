/*
 * Holds one layer's state as JSON, with its client id, layer type, owning map and optional group
 * id.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.State
{
    public class GetMapLayerStateContract
    {
        public Guid ClientId { get; set; }

        public MapLayerType LayerType { get; set; }

        public string JsonData { get; set; }

        public Guid MapId { get; set; }

        public Guid? GroupId { get; set; }
    }
}
