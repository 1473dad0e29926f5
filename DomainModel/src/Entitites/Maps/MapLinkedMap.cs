using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites.Maps
{
    /// <summary>
    /// Link from one map to another map whose elements it shows. MapId and ElementsMapId are both
    /// required.
    /// </summary>
    [Table("MapLinkedMap")]
    public class MapLinkedMap : SitedEntity, IEntity
    {
        /// <summary>
        /// Identifikátor mapy na kterou se navazuje nebo na kterou je navázáno
        /// </summary>
        [JsonIgnore]
        public Guid MapId { get; set; }

        /// <summary>
        /// Reference na mapu
        /// </summary>
        [JsonIgnore]
        public Map Map { get; set; }

        /// <summary>
        /// Identifikátor mapy obahující odkazované element
        /// </summary>
        [JsonIgnore]
        public Guid ElementsMapId { get; set; }

        /// <summary>
        /// Reference na mapu
        /// </summary>
        [JsonIgnore]
        public Map ElementsMap { get; set; }

        /// <summary>
        /// Element data
        /// </summary>
        [JsonIgnore]
        public string JsonData { get; set; }
    }
}
