/*
 * Building part that copies a DateTime into Message.DateCreated. The value is kept in a settable
 * property, so a caller can change it between construction and Apply, and the later value is the
 * one written.
 */
using System;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageDateCreatedDefinition : IMessageBuildingPartDefinition
{
    public DateTime DateCreated { get; set; }

    public MessageDateCreatedDefinition(DateTime dateCreated)
    {
        DateCreated = dateCreated;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.DateCreated = DateCreated;
    }
}
