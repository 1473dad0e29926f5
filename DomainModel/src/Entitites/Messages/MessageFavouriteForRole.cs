/*
 * Join row that marks a message as a favourite for a role; both RoleId and MessageId are required.
 * JsonIgnore keeps the ids and navigations out of the serialized JSON.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [SimpleEntitySync]
    [Table("MessageFavouriteForRole")]
    public class MessageFavouriteForRole : SitedEntity
    {
        [JsonIgnore, JsonForce]
        public Guid RoleId { get; set; }

        [JsonIgnore]
        public Role Role { get; set; }

        [JsonIgnore, JsonForce]
        public Guid MessageId { get; set; }

        [JsonIgnore]
        public Message Message { get; set; }
    }
}
