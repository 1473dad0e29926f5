/*
 * Message building part that sets how a message is transported by writing the stored transport-way
 * enum value onto the Message when applied. The value is taken as given, with no range check, and
 * a null message throws.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using global::Common.Enums.EntityEnums;

using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageTransportWayDefinition : IMessageBuildingPartDefinition
{
    public MessageTransportWayEnum MessageTransportWay { get; }

    public MessageTransportWayDefinition(MessageTransportWayEnum messageTransportWay)
    {
        MessageTransportWay = messageTransportWay;
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.TransportWay = MessageTransportWay;
    }
}
