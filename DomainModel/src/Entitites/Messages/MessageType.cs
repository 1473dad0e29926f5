/*
 * Defines a message type: a required name of at most 400 characters that also serves as the import
 * key, plus default priority, direction, transport way, status and accuracy, a colour, flags for
 * diary and note use, default receivers and a default sender role. JsonIgnore keeps the Receivers
 * and Messages lists out of the JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Common.Attributes;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;
using Newtonsoft.Json;

namespace DomainModel.Entitites.Messages
{
    [Table("MessageType")]
    public class MessageType : SitedEntity, IImportEntity, IDeletableEntity, IExternalIdEntity
    {
        [ImportKey(nameof(Name))]
        [MaxLength(400)]
        [Required]
        public string Name { get; set; }
        /// <summary>
        /// Priority is required here, while the other defaults are nullable and may be left unset.
        /// </summary>
        public MessagePriorityEnum Priority { get; set; }
        public MessageDirectionEnum? Direction { get; set; }
        public MessageTransportWayEnum? TransportWay { get; set; }
        public MessageStatusEnum? Status { get; set; }
        public MessageAccuracyEnum? Accuracy { get; set; }
        public BasicColorEnum Color { get; set; }
        public bool IsDefaultForDiary { get; set; }
        /// <summary>
        /// True, if this message type is used for notes (Poznámka).
        /// </summary>
        public bool IsNote { get; set; }

        [DeletedFlag]
        public DateTime? DeleteDate { get; set; }

        /// <summary>
        /// Both visibility flags start true on a newly constructed instance, so a type shows in
        /// diary mode and normal mode until one is set to false.
        /// </summary>
        public bool VisibleInDiaryMode { get; set; } = true;

        public bool VisibleInNormalMode { get; set; } = true;
        [StringLength(250)]
        public string ExternalId { get; set; }

        [JsonIgnore]
        public IList<MessageTypeReceiver> Receivers { get; set; }

        [JsonIgnore]
        public IList<Message> Messages { get; set; }
        public Guid? DefaultSenderRoleId { get; set; }
        public Role DefaultSenderRole { get; set; }
        public bool SendToEls { get; set; }

    }
}
