/*
 * Maps stream layer features between the entity and this contract: implicitly from the entity, and
 * only explicitly back to it.
 */
using System;
using System.Text.Json.Nodes;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;

namespace Contracts.Maps
{
    public class MapStreamLayerFeatureContracts
    {
        public Guid? Id { get; set; }
        public string ExternalId { get; set; }

        public Guid? MissionId { get; set; }
        public string TelemetryId { get; set; }
        public MapStreamLayerFeatureType RenderType { get; set; }
        public string JsonData { get; set; }
        
        /// <summary>
        /// MissionId and TelemetryId are not copied from the entity, so they stay null.
        /// </summary>
        public static implicit operator MapStreamLayerFeatureContracts(MapStreamLayerFeature feature)
        {
            return new MapStreamLayerFeatureContracts
            {
                Id = feature.Id,
                ExternalId = feature.ExternalId,
                RenderType = feature.RenderType,
                JsonData = feature.JsonData
            };
        }
        
        /// <summary>
        /// A null Id gets a fresh Guid, so converting the same unsaved contract twice gives two
        /// different ids. MissionId and TelemetryId are not carried into the entity.
        /// </summary>
        public static explicit operator MapStreamLayerFeature(MapStreamLayerFeatureContracts featureContract)
        {
            return new MapStreamLayerFeature
            {
                Id = featureContract.Id ?? Guid.NewGuid(),
                ExternalId = featureContract.ExternalId,
                RenderType = featureContract.RenderType,
                JsonData = featureContract.JsonData
            };
        }
    }
}
