/*
 * Picks the transport way for messages addressed to a mission: the requested way is kept when it
 * is in the shared list, otherwise Radio is used, and the result carries that way's configured
 * asynchronous flag.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays;

internal class MissionTransportWayLogic : BaseTransportWayLogic, IReceiverTransportWayLogic
{
    public bool DoesMatch(MessageReceiverDto messageReceiverDto)
    {
        ArgumentNullException.ThrowIfNull(messageReceiverDto, nameof(messageReceiverDto));
        return messageReceiverDto is MissionMessageReceiverDto;
    }

    public async Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum msgCategory)
    {
        if (message.Receiver is not MissionMessageReceiverDto)
            throw new ArgumentException($"Invalid message receiver type provided: {message.Receiver.GetType().Name}");

        // Example: a requested Phone stays Phone, while a value outside the list becomes Radio.
        MessageTransportWayEnum transportWay = availableTransportWays.Contains(message.TransportWay) ? message.TransportWay : MessageTransportWayEnum.Radio;

        MessageTransportWayResultDto result = MessageTransportWayResultConfiguration.Get(transportWay);
        // Task.FromResult only wraps the synchronous result to fit the asynchronous interface.
        return await Task.FromResult(result);
    }
}
