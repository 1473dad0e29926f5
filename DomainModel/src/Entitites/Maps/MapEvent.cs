using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites.Maps
{

    /// <summary>
    /// Event used for streaming. It hides the base Map with an unmapped property and adds an
    /// unmapped Site, so neither is persisted through this type.
    /// </summary>
    public class MapEventStreaming : MapEvent
    {
        [JsonIgnore]
        [NotMapped]
        public new Map Map { get; set; }

        /// <summary>
        /// Excluded from both template and takeover cloning.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Site Site { get; set; }
    }

    /// <summary>
    /// Stored change to an object on a map. TargetCategory and EventType say how JsonData should be
    /// read.
    /// </summary>
    [Table("MapEvent")]
    public class MapEvent : SitedEntity, IEntity
    {
        /// <summary>
        /// Identifikátor objektu, o jehož změnu se jedná
        /// </summary>
        public Guid TargetId { get; set; }

        /// <summary>
        /// Typ položky
        /// </summary>
        public MapEventCategory TargetCategory { get; set; }

        /// <summary>
        /// Typ změny/události
        /// </summary>
        public MapEventType EventType { get; set; }

        /// <summary>
        /// Serializovaná data události
        /// </summary>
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
    }
}
