/*
 * Stores one map element as a JSON payload tied to its map. It keeps a separate ClientId beside
 * the entity's own id, and MapId and the Map reference are left out of Newtonsoft JSON.
 */
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites.Maps
{
    [Table("MapElement")]
    public class MapElement : SitedEntity, IEntity
    {
        public Guid ClientId { get; set; }
        /// <summary>
        /// Identifikátor mapy
        /// </summary>
        [JsonIgnore]
        public Guid MapId { get; set; }

        /// <summary>
        /// Reference na mapu
        /// </summary>
        [JsonIgnore]
        public Map Map { get; set; }

        /// <summary>
        /// Element data
        /// </summary>
        public string JsonData { get; set; }
    }
}
