/*
 * Stores a numbered entry for a message, with a number, a level and a kind, optionally within a
 * mission. ParentId points to another MessageNumber, so entries can form a tree whose roots have a
 * null ParentId. MessageId is required.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageNumber")]
    public class MessageNumber : SitedEntity, IMissionPartEntity
    {
        public int Number { get; set; }
        public int Level { get; set; }
        public MessageNumberKindEnum Kind { get; set; }
        public Guid? MissionId { get; set; }

        [JsonIgnore]
        [TemplateIgnoreClone, TakeoverIgnoreClone]
        public Mission Mission { get; set; }

        public Guid? ParentId { get; set; }

        [JsonIgnore]
        public MessageNumber Parent { get; set; }

        public Guid MessageId { get; set; }

        [JsonIgnore]
        public Message Message { get; set; }
    }
}
