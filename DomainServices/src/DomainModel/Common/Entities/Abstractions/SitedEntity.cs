/*
 * Adds site partitioning to Entity: each instance carries the owning site's id and navigation
 * object, plus optional Hub-prefixed fields that are mostly strings capped at 255 characters.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Interfaces;
using DomainModel.Entitites;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace DomainModel.Common.Entities.Abstractions
{
    public abstract class SitedEntity : Entity, IPartitionedBySiteEntity
    {
        /// <summary>
        /// SiteId is both ignored by Newtonsoft and marked JsonForce, the same pairing used on
        /// Entity.Id, while Site is only ignored.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [JsonForce]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Guid SiteId { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public Site Site { get; set; }

        [MaxLength(255)]
        public string HubClusterId { get; set; }

        [MaxLength(255)]
        public string HubPropagationId { get; set; }

        [MaxLength(255)]
        public string HubSourceNode { get; set; }

        [MaxLength(255)]
        public DateTimeOffset? HubTimestamp { get; set; }

        [MaxLength(255)]
        public string HubOwnerNode { get; set; }

        [MaxLength(255)]
        public string HubShareId { get; set; }

        [MaxLength(255)]
        public string HubEntityId { get; set; }
    }
}
