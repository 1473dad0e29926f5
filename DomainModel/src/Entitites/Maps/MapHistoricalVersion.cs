/*
 * Stores a dated snapshot of a map's header fields: type, name, sharing flag, streaming mode,
 * mission and creator. It can be soft-deleted like Map. VersionDate stamps the snapshot, and MapId
 * links it back to the live map. Nothing here makes MapId unique, so one map can have many
 * versions.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites.Maps
{
    [Table("MapHistoricalVersion")]
    public class MapHistoricalVersion : SitedEntity, IEntity, IDeletableEntity
    {
        public MapType MapType { get; set; }

        [Required, MaxLength(400)]
        public string Name { get; set; }

        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        

        public bool IsShared { get; set; }

        /// <summary>
        /// Despite the Is prefix, this property holds a MapStreamingMode value, the same type as
        /// Map.StreamingMode, not a bool.
        /// </summary>
        public MapStreamingMode IsStreamEnabled { get; set; }

        [JsonIgnore]
        public Guid MissionId { get; set; }

        [JsonIgnore]
        public Mission Mission { get; set; }

        [JsonIgnore]
        public Guid? CreatorUserId { get; set; }

        [JsonIgnore]
        public User CreatorUser { get; set; }

        [JsonIgnore]
        public Guid? CreatorDepartmentId { get; set; }

        [JsonIgnore]
        public DepartmentStation CreatorDepartment { get; set; }


        public DateTime VersionDate { get; set; }

        [JsonIgnore]
        public Guid MapId { get; set; }
        [JsonIgnore]
        public Map Map { get; set; }
    }
}
