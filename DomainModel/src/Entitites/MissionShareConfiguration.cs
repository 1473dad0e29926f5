/*
 * Records one sharing entry of a mission. It holds a required MissionId, optional
 * DepartmentStationId and OrganogramAreaId keys, a full-access flag, an optional end date and an
 * external id, and is stored in the MissionShareConfiguration table.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;

namespace DomainModel.Entitites
{
    [@Table("MissionShareConfiguration")]
    public class MissionShareConfiguration : SitedEntity, IExternalIdEntity
    {
        /// <summary>
        /// DefaultValue only describes the default; the initializer is what makes HasFullAccess
        /// true on new objects.
        /// </summary>
        [DefaultValue(true)]
        public bool HasFullAccess { get; set; } = true;

        [JsonIgnore]
        [ForeignKey(nameof(OrganogramArea))]
        [TakeoverIgnoreClone]
        public Guid? OrganogramAreaId { get; set; }

        [JsonIgnore]
        [TakeoverIgnoreClone]
        public OrganogramArea OrganogramArea { get; set; }

        /// <summary>
        /// Required and non-nullable, so every share entry belongs to a mission.
        /// </summary>
        [ForeignKey(nameof(Mission))]
        [Required]
        [TakeoverIgnoreClone]
        public Guid MissionId { get; set; }

        [JsonIgnore]
        [TakeoverIgnoreClone]
        public Mission Mission { get; set; }

        /// <summary>
        /// Unlike the other keys here, DepartmentStationId carries no TakeoverIgnoreClone, although
        /// its navigation does.
        /// </summary>
        [ForeignKey(nameof(DepartmentStation))]
        public Guid? DepartmentStationId { get; set; }

        [JsonIgnore]
        [TakeoverIgnoreClone]
        public DepartmentStation DepartmentStation { get; set; }

        /// <summary>
        /// Limited to 250 characters, the same limit as Mission.ExternalId.
        /// </summary>
        [StringLength(250)]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        public string ExternalId { get; set; }

        /// <summary>
        /// Nullable, so an entry may have no end date.
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
