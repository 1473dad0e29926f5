/*
 * Message building part that sets a message's status and, for completed messages, the completion
 * date.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using global::Common.Enums.EntityEnums;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageStatusDefinition : IMessageBuildingPartDefinition
{
    public MessageStatusEnum MessageStatus { get; }
    public DateTime Date { get; set; }

    public MessageStatusDefinition(MessageStatusEnum messageStatus, DateTime date)
    {
        MessageStatus = messageStatus;
        Date = date;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.Status = MessageStatus;

        // The date is written only for Completed. For any other status DateCompleted is left as it
        // was, so moving a message away from Completed does not clear an earlier completion date.
        if (MessageStatus == MessageStatusEnum.Completed)
        {
            message.DateCompleted = Date;
        }
    }
}
