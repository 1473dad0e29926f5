/*
 * Stores one enforcement contact of a mission in the EnforcementContact table, with name, phone,
 * role, service type, contact type and an Order value. It links to a Mission through MissionId and
 * to an OrganogramArea through OrganogramAreaId.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using System.ComponentModel.DataAnnotations.Schema;
using Table = System.ComponentModel.DataAnnotations.Schema.TableAttribute;
using Newtonsoft.Json;

namespace DomainModel.Entitites
{
    [@Table("EnforcementContact")]
    public class EnforcementContact : SitedEntity
    {
        public string Name { get; set; }
        public string Phone { get; set; }

        public string RoleName { get; set; }

        public string ExternalContact { get; set; }
        public int Order { get; set; }

        public ResourceServicesEnum ServiceType { get; set; }

        public EnforcementContactTypeEnum Type { get; set; }

        /// <summary>
        /// MissionId is a non-nullable Guid, so every contact belongs to a mission. Both foreign
        /// keys and their navigations are left out of Newtonsoft JSON output.
        /// </summary>
        [ForeignKey(nameof(Mission))]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public Guid MissionId { get; set; }

        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public Mission Mission { get; set; }

        /// <summary>
        /// Nullable, so a contact may exist without an organogram area.
        /// </summary>
        [ForeignKey(nameof(OrganogramArea))]
        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public Guid? OrganogramAreaId { get; set; }

        [TemplateIgnoreClone]
        [TakeoverIgnoreClone]
        [JsonIgnore]
        public OrganogramArea OrganogramArea { get; set; }
    }
}
