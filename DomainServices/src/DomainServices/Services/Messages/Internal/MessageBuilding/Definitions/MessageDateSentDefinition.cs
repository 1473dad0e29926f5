/*
 * Building part that writes its DateSent value into Message.DateSent when applied. The property
 * has a public setter, so the value in effect at Apply time, not at construction, is the one used.
 */
using System;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageDateSentDefinition : IMessageBuildingPartDefinition
{
    public DateTime DateSent { get; set; }

    public MessageDateSentDefinition(DateTime dateSent)
    {
        DateSent = dateSent;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.DateSent = DateSent;
    }
}
