/*
 * Picks the first injected receiver transport-way strategy whose DoesMatch accepts the message's
 * receiver, then passes the message and category to it unchanged. When several strategies match,
 * their order in the injected sequence decides which one wins.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageTransportWays;

namespace DomainServices.Services.Messages.Internal;

internal class MessageTransportWaySubservice : IMessageTransportWaySubservice
{
    private readonly IEnumerable<IReceiverTransportWayLogic> receiverTransportWayStrategies;

    public MessageTransportWaySubservice(
        IEnumerable<IReceiverTransportWayLogic> receiverTransportWayStrategies)
    {
        this.receiverTransportWayStrategies = receiverTransportWayStrategies;
    }

    public Task<MessageTransportWayResultDto> CalculateTransportWayForReceiver(MessageDto message, MessageCategoryEnum msgCategory)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        // FirstOrDefault stops at the first match, so a later strategy that also matches this
        // receiver is never asked.
        var strategy = receiverTransportWayStrategies
            .FirstOrDefault(s => s.DoesMatch(message.Receiver));

        // If no strategy matches, including when none are registered, the caller gets
        // NotSupportedException instead of a null task.
        if (strategy == null)
        {
            throw new NotSupportedException(
                $"No receiver transport way calculation strategy available for the receiver.");
        }

        return strategy.CalculateTransportWay(message, msgCategory);
    }
}
