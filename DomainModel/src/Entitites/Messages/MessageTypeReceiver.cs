/*
 * Assigns a role as a default receiver of a message type, with an IsCc flag. Both ids are required
 * and left out of the JSON.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageTypeReceiver")]
    public class MessageTypeReceiver : SitedEntity
    {
        public bool IsCc { get; set; }

        [JsonIgnore]
        public Guid RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore]
        public Guid MessageTypeId { get; set; }

        [JsonIgnore]
        public MessageType MessageType { get; set; }
    }
}
