/*
 * Describes the sender of a message: required display text, optional links to a role, a mission
 * resource, an organogram area and a department station, and a raw mission id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using DomainServices.Interfaces.Messages;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageSender")]
    public class MessageSender : SitedEntity, IMessageSenderEntity, IMessageSenderReceiverFilter
    {
        /// <summary>
        /// This class declares only the Message navigation, with no matching id property.
        /// </summary>
        [JsonIgnore]
        public Message Message { get; set; }


        [Required]
        public string Text { get; set; }


        [JsonIgnore, JsonForce]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? MissionResourceId { get; set; }

        [JsonIgnore]
        public MissionResource MissionResource { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? OrganogramAreaId { get; set; }

        [JsonIgnore]
        public OrganogramArea OrganogramArea { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? DepartmentStationId { get; set; }

        /// <summary>
        /// MissionId has no navigation, so only the id is stored.
        /// </summary>
        [JsonIgnore, JsonForce]
        public Guid? MissionId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }
    }
}
