/*
 * Stores one feature of a streamed map layer with an external id, a render type and a JSON
 * payload. It implements IEntity directly instead of deriving from SitedEntity, so it declares its
 * own identity key and timestamps.
 */
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DomainModel.Entitites.Maps
{
    [Table("MapStreamLayerFeatures")]
    public class MapStreamLayerFeature : IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public string ExternalId { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateModified { get; set; }

        /// <summary>
        /// MissionId and ResourceId are optional bare ids with no navigation properties, so this
        /// class declares no relationship for them.
        /// </summary>
        public Guid? MissionId { get; set; }
        public Guid? ResourceId { get; set; }
        public MapStreamLayerFeatureType RenderType { get; set; }
        public string JsonData { get; set; }
        public DateTime? DateDeleted { get; set; }
    }
}
