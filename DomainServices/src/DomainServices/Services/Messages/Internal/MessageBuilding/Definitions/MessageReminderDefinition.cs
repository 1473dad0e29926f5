/*
 * Message building part that writes the stored reminder date into the message's DateReminder.
 * Apply has no null check, so a null message surfaces as a NullReferenceException.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageReminderDefinition : IMessageBuildingPartDefinition
{
    public DateTime ReminderDate { get; }

    public MessageReminderDefinition(DateTime reminderDate)
    {
        ReminderDate = reminderDate;
    }

    public void Apply(Message message)
    {
        message.DateReminder = ReminderDate;
    }
}
