using Newtonsoft.Json;
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;

namespace DomainServices.Dto.Messages
{
    /// <summary>
    /// Full message view returned to clients.
    /// </summary>
    public class MessageDto
    {
        public Guid Id { get; set; }

        public string? Text { get; set; }

        public Guid? MissionId { get; set; }

        public Guid? MessageTypeId { get; set; }

        public Guid? MessageSubTypeId { get; set; }

        public Guid? CrmTaskId { get; set; }

        public bool ShouldBeSent { get; set; } = true;

        public MessageDirectionEnum? Direction { get; set; }

        public MessageTransportWayEnum TransportWay { get; set; }

        public MessagePriorityEnum? Priority { get; set; }

        public MessageStatusEnum Status { get; set; }

        public MessageViewStatusEnum ViewStatus { get; set; }

        public MessageAccuracyEnum Accuracy { get; set; }

        /// <summary>
        /// Planned date (created date)
        /// </summary>
        public DateTime? DatePlanned { get; set; }

        public DateTime? DateReminder { get; set; }

        public DateTime? DateCreated { get; set; }

        public DateTime? DateModified { get; set; }

        public DateTime? ExternalDateModified { get; set; }

        public double? MapLongitude { get; set; }

        public double? MapLatitude { get; set; }

        public string? MapAddress { get; set; }

        public Guid MessageGroupKey { get; set; }

        public Guid? ParentMessageId { get; set; }

        public bool IsParentMessageBeingForwarded { get; set; }

        /// <summary>
        /// External message id
        /// </summary>
        public string? ExternalId { get; set; }

        /// <summary>
        /// Left out of JSON output; the receiver is used only on the server.
        /// </summary>
        [JsonIgnore]
        public MessageReceiverDto? Receiver { get; set; }

        public MessageSenderDto? Sender { get; set; }

        public IEnumerable<MessageAttachmentDto> Attachments { get; set; } = new List<MessageAttachmentDto>();

        public MessageCreatedByEnum? CreatedBy { get; set; }

        public bool IsPressRelease { get; set; }

        public bool IsNewsMessage { get; set; }

        public bool IsSituationReport { get; set; }

        public Guid[]? FavouriteForRoleIds { get; set; }

        public SimulationMessageDeploymentDto? SimulationMessageDeployment { get; set; }

        public bool IsStorybookMessagePrint { get; set; }

        /// <summary>
        /// Optional sender text used by DL protocol messages
        /// </summary>
        public string? OriginalMessageSender { get; set; }

        /// <summary>
        /// Optional receiver text used by DL protocol messages
        /// </summary>
        public string? OriginalMessageReceiver { get; set; }

        /// <summary>
        /// Optional date created text used by DL protocol messages
        /// </summary>
        public DateTime OriginalMessageDateCreated { get; set; }

        /// <summary>
        /// Optional category text used by DL protocol messages
        /// </summary>
        public string? OriginalMessageCategory { get; set; }

        /// <summary>
        /// Optional message text used by DL protocol messages
        /// </summary>
        public string? OriginalMessageText { get; set; }

        public Guid? RelatedMissionId { get; set; }
    }
}
