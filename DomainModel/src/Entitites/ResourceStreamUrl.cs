/*
 * Describes one URL of a resource stream: an optional stream type, an external ID and an optional
 * link to a VideoStreamUrl entry with a nullable favourite flag.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [Table("ResourceStreamUrl")]
    public class ResourceStreamUrl : SitedEntity, IExternalIdEntity
    {
        /// <summary>
        /// Id re-declares the inherited Id with new but reads and writes base.Id, so both names
        /// reach the same value.
        /// </summary>
        public new Guid Id { get => base.Id; set => base.Id = value; }
        public ResourceStreamTypeEnum? Type { get; set; }
        public string Url { get; set; }
        public Guid ResourceStreamId { get; set; }
        public ResourceStream ResourceStream { get; set; }
        public string ExternalId { get; set; }
        public Guid? VideoStreamUrlId { get; set; }
        public VideoStreamUrl VideoStreamUrl { get; set; }
        public bool? IsFavouriteVideoStreamUrl { get; set; }
    }
}
