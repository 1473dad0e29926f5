/*
 * A MediatR notification describing a new message, published to every registered handler. It
 * carries the text, sender and receiver, classification enums, parent and group links, and the
 * mission by both Guid and external id.
 */
using Common.Enums.EntityEnums;
using MediatR;


namespace DomainServices.Notifications.Grpc
{
    public class AddMessageNotification : INotification
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
        public string Sender { get; set; }
        public string Receiver { get; set; }
        public MessagePriorityEnum? Priority { get; set; }
        public MessageDirectionEnum? Direction { get; set; }
        /// <summary>
        /// Defaults to MessageCategoryEnum.Message when the publisher leaves it unset; SendToEls
        /// likewise defaults to false.
        /// </summary>
        public MessageCategoryEnum MessageCategory { get; set; } = MessageCategoryEnum.Message;
        public bool SendToEls { get; set; } = false;
        public MessageAccuracyEnum Accuracy { get; set; }
        public Guid? ParentMessageId { get; set; }
        public Guid? MessageTypeId { get; set; }
        public string MessageTypeName { get; set; }
        public MessageStatusEnum MessageStatus { get; set; }
        public Guid MessageGroupKey { get; set; }
        public DateTime DateCreated { get; set; }
        public string SenderDorbevexId { get; set; }
        public string ReceiverDorbevexId { get; set; }
        public Guid MissionId { get; set; }
        public string MissionExternalId { get; set; }
    }
}
