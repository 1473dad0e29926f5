/*
 * Holds the data for adding a message at a fixed planned time, with receivers and senders already
 * expressed as the typed receiver and sender classes rather than raw id sets.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;

namespace DomainServices.Dto.Messages
{

    /// <summary>
    /// Class for add message data
    /// </summary>
    public class AddPlannedMessageDto
    {
        /// <summary>
        /// Optional id of an existing planned message; nothing in this class sets or checks it.
        /// </summary>
        public Guid? PlannedMessageId { get; set; }

        public bool IsNote { get; set; }

        /// <summary>
        /// Associated mission
        /// </summary>
        public Guid MissionId { get; set; }

        /// <summary>
        /// Message type
        /// </summary>
        public Guid MessageTypeId { get; set; }

        /// <summary>
        /// Message sub type
        /// </summary>
        public Guid? MessageSubTypeId { get; set; }

        /// <summary>
        /// Unlike AddMessageDto, PlannedAt is required and there is no IsPlanned check; a
        /// default-constructed instance holds DateTime.MinValue.
        /// </summary>
        public DateTime PlannedAt { get; set; }

        public DateTime? AlarmAt { get; set; }

        /// <summary>
        /// status of message
        /// </summary>
        public MessageStatusEnum Status { get; set; }

        public MessagePriorityEnum Priority { get; set; }

        /// <summary>
        /// Direction of message
        /// </summary>
        public MessageDirectionEnum Direction { get; set; }

        public MessageTransportWayEnum TransportWay { get; set; }

        public MessageAccuracyEnum Accuracy { get; set; }

        /// <summary>
        /// Text of the message
        /// </summary>
        public string? Text { get; set; }

        public string? MapAddress { get; set; }

        public double? MapLongitude { get; set; }

        public double? MapLatitude { get; set; }

        /// <summary>
        /// Holds abstract MessageReceiverDto items, so each element maps itself to an entity
        /// through its own ToEntity override; both receiver lists and Attachments start empty.
        /// </summary>
        public IEnumerable<MessageReceiverDto> Receivers { get; set; } = new List<MessageReceiverDto>();

        public IEnumerable<MessageReceiverDto> CCReceivers { get; set; } = new List<MessageReceiverDto>();

        public MessageSenderDto? OriginalSender { get; set; }

        public MessageSenderDto? CurrentSender { get; set; }

        public IEnumerable<MessageAttachmentDto> Attachments { get; set; } = new List<MessageAttachmentDto>();
    }
}
