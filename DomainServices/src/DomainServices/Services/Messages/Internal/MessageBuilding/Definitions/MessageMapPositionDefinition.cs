/*
 * Message building part that places a Message on the map by passing the stored location to the
 * message's SetMapPosition when applied.
 */
namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

using System;

using DomainModel.Common;
using DomainModel.Entitites.Messages;

using Interfaces.Messages.Internal.MessageBuilding.Definitions;

internal class MessageMapPositionDefinition : IMessageBuildingPartDefinition
{
    public GeoLocation MapPosition { get; }

    public MessageMapPositionDefinition(GeoLocation mapPosition)
    {
        // A null location is rejected here at construction, so Apply never hands null to
        // SetMapPosition.
        MapPosition = mapPosition ?? throw new ArgumentNullException(nameof(mapPosition));
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        message.SetMapPosition(MapPosition);
    }
}
