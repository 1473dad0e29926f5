/*
 * Describes one receiver of a message: required display text, email and CC flags, and optional
 * links to a role, a mission resource, an organogram area and a department station, plus a mission
 * id.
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
    [Table("MessageReceiver")]
    public class MessageReceiver : SitedEntity, IMessageReceiverEntity, IMessageSenderReceiverFilter
    {
        [Required]
        public string Text { get; set; }

        /// <summary>
        /// IsEmail and IsCC are independent booleans, so a receiver can have both, either or
        /// neither set.
        /// </summary>
        public bool IsEmail { get; set; }
        public bool IsCC { get; set; }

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

        /// <summary>
        /// This class declares only the Message navigation, with no matching id property.
        /// </summary>
        [JsonIgnore]
        public Message Message { get; set; }

        [JsonIgnore, JsonForce]
        public Guid? DepartmentStationId { get; set; }

        /// <summary>
        /// MissionId has no navigation property and is held only as a raw id.
        /// </summary>
        [JsonIgnore, JsonForce]
        public Guid? MissionId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }

    }
}
