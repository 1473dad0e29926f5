/*
 * Stores one map layer as JSON tied to its map, along with a layer type, an optional group, a
 * ClientId and user name, password and salt fields.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Maps
{
    [Table("MapLayer")]
    public class MapLayer : SitedEntity, IEntity
    {
        public Guid ClientId { get; set; }

        /// <summary>
        /// Nullable, so a layer need not belong to any group.
        /// </summary>
        public Guid? GroupId { get; set; }

        public MapLayerType LayerType { get; set; }

        public string JsonData { get; set; }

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

        public string UserName { get; set; }

        public string Password { get; set; }
        public string PasswordSalt { get; set; }
    }
}
