/*
 * Message building part that writes the press-release flag given at construction onto a Message.
 * The flag is overwritten either way, so false also resets it, and a null message throws.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

public class MessageIsPressReleaseDefinition : IMessageBuildingPartDefinition
{
    public bool IsPressRelease { get; }

    public MessageIsPressReleaseDefinition(bool isPressRelease)
    {
        IsPressRelease = isPressRelease;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.IsPressRelease = IsPressRelease;
    }
}
