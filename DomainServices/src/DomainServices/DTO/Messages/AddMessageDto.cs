/*
 * Carries the data for creating one message: type, routing and status enums, optional scheduling
 * and map position, sender, receivers, attachments and simulation deployment.
 */
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages.Process;

namespace DomainServices.Dto.Messages
{
    public class AddMessageDto
    {
        public Guid? PlannedMessageId { get; set; }

        public string? Text { get; set; }

        public Guid MissionId { get; set; }

        public Guid MessageTypeId { get; set; }

        public Guid? MessageSubTypeId { get; set; }

        /// <summary>
        /// Defaults to true, so a caller that never sets it gets a message marked to be sent.
        /// </summary>
        public bool ShouldBeSent { get; set; } = true;

        public MessageDirectionEnum Direction { get; set; }

        public MessageTransportWayEnum TransportWay { get; set; }

        public MessagePriorityEnum Priority { get; set; }

        public MessageStatusEnum Status { get; set; }

        public MessageAccuracyEnum Accuracy { get; set; }

        public bool IsNote { get; set; }

        public DateTime? PlannedAt { get; set; }

        public DateTime? AlarmAt { get; set; }

        /// <summary>
        /// Compares against UTC, so PlannedAt must hold UTC time; a null PlannedAt makes the lifted
        /// comparison false, and a time equal to or before now also counts as not planned.
        /// </summary>
        public bool IsPlanned() => PlannedAt > DateTime.UtcNow;

        public string? MapAddress { get; set; }

        public double? MapLatitude { get; set; }

        public double? MapLongitude { get; set; }

        public AddMessageSenderDto? Sender { get; set; }

        /// <summary>
        /// Receivers, CCReceivers and Attachments start as empty lists, so readers can enumerate
        /// them without null checks unless a caller assigns null.
        /// </summary>
        public IEnumerable<AddMessageReceiverDto> Receivers { get; set; } = new List<AddMessageReceiverDto>();

        public IEnumerable<AddMessageReceiverDto> CCReceivers { get; set; } = new List<AddMessageReceiverDto>();

        public IEnumerable<MessageAttachmentDto> Attachments { get; set; } = new List<MessageAttachmentDto>();

        public SimulationMessageDeploymentDto? SimulationMessageDeployment { get; set; }

        public bool IsStorybookMessagePrint { get; set; }

        public Guid? RelatedMessageId { get; set; }
    }
}
