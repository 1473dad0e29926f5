/*
 * A MediatR notification giving a message id, its category, and its new processing status.
 */
using MediatR;
using Common.Enums.EntityEnums;

namespace DomainServices.Notifications.Messages
{
    public class MessageProcessingStatusChanged : INotification
    {
        public Guid MessageId { get; set; }
        public MessageCategoryEnum MessageCategory { get; set; }
        public MessageProcessingStatusEnum NewStatus { get; set; }
    }
}
