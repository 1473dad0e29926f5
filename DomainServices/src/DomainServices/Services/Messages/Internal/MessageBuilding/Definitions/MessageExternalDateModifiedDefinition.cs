/*
 * Building part that copies an external modification DateTime into Message.ExternalDateModified.
 * The constructor argument seeds a settable property, and Apply writes whatever that property
 * holds at that moment.
 */
using System;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageExternalDateModifiedDefinition : IMessageBuildingPartDefinition
{
    public DateTime ExternalDateModified { get; set; }

    public MessageExternalDateModifiedDefinition(DateTime externalDateModification)
    {
        ExternalDateModified = externalDateModification;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.ExternalDateModified = ExternalDateModified;
    }
}
