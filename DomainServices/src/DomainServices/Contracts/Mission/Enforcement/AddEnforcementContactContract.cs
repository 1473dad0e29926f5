/*
 * Input for adding an enforcement contact to a mission: an optional organogram area, name, phone,
 * role name or external contact, list order, service type and contact type. FromEntity rebuilds
 * one from a stored EnforcementContact.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Mission.Enforcement
{
    public class AddEnforcementContactContract
    {
        public Guid? Id { get; set; }
        /// <summary>
        /// Id of the contact this one was copied from, when it is a clone; FromEntity leaves it
        /// unset.
        /// </summary>
        public Guid? SourceId { get; set; }
        public DateTime? DateCreated { get; set; }
        [Required]
        public Guid MissionId { get; set; }
        public Guid? OrganogramAreaId { get; set; }
        public string? Name { get; set; }
        public string? Phone { get; set; }
        public string? RoleName { get; set; }
        public string? ExternalContact { get; set; }
        /// <summary>
        /// Position of the contact in its list; it is 0 when not sent.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// This property is not nullable, so a value that is never set stays at the enum's zero
        /// value.
        /// </summary>
        public ResourceServicesEnum ServiceType { get; set; }

        [Required]
        public EnforcementContactTypeEnum Type { get; set; }

        /// <summary>
        /// Copies every shown field except SourceId, keeping the entity's Id and DateCreated so the
        /// result names the stored record.
        /// </summary>
        public static AddEnforcementContactContract FromEntity(EnforcementContact entity)
        {
            return new AddEnforcementContactContract
            {
                Id = entity.Id,
                MissionId = entity.MissionId,
                OrganogramAreaId = entity.OrganogramAreaId,
                Name = entity.Name,
                Order = entity.Order,
                Phone = entity.Phone,
                RoleName = entity.RoleName,
                ServiceType = entity.ServiceType,
                Type = entity.Type,
                ExternalContact = entity.ExternalContact,
                DateCreated = entity.DateCreated
            };
        }
    }
}
