/*
 * Links a message to another message through two required ids, MessageId and OtherMessageId, each
 * with its own navigation to a Message.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageRelation")]
    public class MessageRelation : SitedEntity
    {
        public Guid MessageId { get; set; }

        [JsonIgnore]
        public Message Message { get; set; }

        public Guid OtherMessageId { get; set; }

        [JsonIgnore]
        public Message OtherMessage { get; set; }
    }
}
