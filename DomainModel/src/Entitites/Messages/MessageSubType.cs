/*
 * Dictionary entry for a sub type of a message type. It links to its type through an optional
 * MessageTypeId and has a nullable DeleteDate marked with the DeletedFlag attribute.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageSubType")]
    public class MessageSubType : DictionaryItem, IDeletableEntity
    {
        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        [JsonIgnore]
        public Guid? MessageTypeId { get; set; }

        [JsonIgnore]
        public MessageType MessageType { get; set; }
    }
}
