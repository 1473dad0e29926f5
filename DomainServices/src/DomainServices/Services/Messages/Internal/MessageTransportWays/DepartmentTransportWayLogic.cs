/*
 * Picks the transport way for messages addressed to a department: the message's requested way is
 * kept when it is in the shared list, otherwise Radio is used, and the result carries that way's
 * configured asynchronous flag.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays;

internal class DepartmentTransportWayLogic : BaseTransportWayLogic, IReceiverTransportWayLogic
{
    public bool DoesMatch(MessageReceiverDto messageReceiverDto)
    {
        if (messageReceiverDto == null)
            throw new ArgumentNullException(nameof(messageReceiverDto));

        return messageReceiverDto is DepartmentMessageReceiverDto;
    }

    public async Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum msgCategory)
    {
        if (message.Receiver is not DepartmentMessageReceiverDto)
            throw new ArgumentException($"Invalid message receiver type provided: {message.Receiver.GetType().Name}");

        // Example: a requested Fax stays Fax, while a value outside the list becomes Radio.
        MessageTransportWayEnum transportWay = availableTransportWays.Contains(message.TransportWay) ? message.TransportWay : MessageTransportWayEnum.Radio;

        MessageTransportWayResultDto result = MessageTransportWayResultConfiguration.Get(transportWay);
        // No asynchronous work happens; Task.FromResult only wraps the synchronous result to fit
        // the interface.
        return await Task.FromResult(result);
    }
}
