/*
 * One member of a receiver group, tied to it by a required group id. A member may carry an email
 * address, a role, a department station or any mix of these, since all three are optional.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageReceiverGroupMember")]
    public class MessageReceiverGroupMember : SitedEntity
    {
        [JsonIgnore]
        public Guid MessageReceiverGroupId { get; set; }
        public string Email { get; set; }

        [JsonIgnore]
        public MessageReceiverGroup MessageReceiverGroup { get; set; }

        [JsonIgnore]
        public Guid? RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore]
        public Guid? DepartmentStationId { get; set; }

        [JsonIgnore]
        public DepartmentStation DepartmentStation { get; set; }
    }
}
