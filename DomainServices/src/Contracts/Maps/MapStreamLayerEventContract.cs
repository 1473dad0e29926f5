/*
 * A MediatR notification for one change to a stream layer feature, carrying the render and layer
 * type, a JSON payload, an optional resource id and a deleted flag that defaults to false.
 */
using System;
using System.Text.Json.Serialization;
using Common.Enums.EntityEnums;
using MediatR;

namespace Contracts.Maps
{
    public class MapStreamLayerEventContract : INotification
    {
        public string Id { get; set; }
        public MapStreamLayerFeatureType RenderType { get; set; }
        public MapLayerType LayerType { get; set; }
        public string JsonData { get; set; }

        public Guid? ResourceId { get; set; }

        /// <summary>
        /// SiteId and MissionId are left out when the event is serialized with System.Text.Json.
        /// </summary>
        [JsonIgnore]
        public Guid SiteId { get; set; }
        [JsonIgnore]
        public Guid MissionId { get; set; }
        public bool IsDeleted { get; set; } = false;
    }
}
