/*
 * Named receiver group built on DictionaryItem. It adds an abbreviation and a member list, and
 * JSON serialization leaves the list out.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageReceiverGroup")]
    public class MessageReceiverGroup : DictionaryItem
    {
        public string Abbreviation { get; set; }

        [JsonIgnore]
        public ICollection<MessageReceiverGroupMember> Members { get; set; }

    }
}
