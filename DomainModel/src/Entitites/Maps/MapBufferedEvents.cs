/*
 * Holds queued map events in the MapEventBuffer table. An abstract base carries the category, the
 * event type, the JSON payload and the owning map. The Table attribute sits only on that base, so
 * the concrete subclasses share one table. Each subclass adds its own TargetId, and the layer
 * event also carries the layer type.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites.Maps
{
    [Table("MapEventBuffer")]
    public abstract class MapBufferedEventBase : SitedEntity, IEntity
    {
        public MapEventCategory TargetCategory { get; set; }
        public MapEventType EventType { get; set; }

        public string JsonData { get; set; }

        [JsonIgnore]
        public Guid MapId { get; set; }
        [JsonIgnore]
        public Map Map { get; set; }
    }

    public class MapElementBufferedEvent : MapBufferedEventBase
    {
        public Guid TargetId { get; set; }
    }

    public class MapLayerBufferedEvent : MapBufferedEventBase
    {
        public Guid TargetId { get; set; }
        public MapLayerType LayerType { get; set; }
    }

    public class MapOrganogramAreaBufferedEvent : MapBufferedEventBase
    {
        public Guid TargetId { get; set; }
    }

    public class MapResourceBufferedEvent : MapBufferedEventBase
    {
        public Guid TargetId { get; set; }
    }

    public class MapVictimBufferedEvent : MapBufferedEventBase
    {
        public Guid TargetId { get; set; }
    }

    /// <summary>
    /// Adds nothing to the base, so unlike its siblings it has no TargetId.
    /// </summary>
    public class MapBufferedEvent : MapBufferedEventBase
    {

    }

    public class MapLinkedMapBufferedEvent : MapBufferedEventBase
    {
        public Guid TargetId { get; set; }
    }
}
