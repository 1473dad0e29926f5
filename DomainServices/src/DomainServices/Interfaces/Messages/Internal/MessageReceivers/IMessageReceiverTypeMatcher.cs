/*
 * Internal matcher contract that exposes its MessageReceiverKindEnum and tests whether a
 * MessageReceiverTypeMatchingDto matches it.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;

namespace DomainServices.Interfaces.Messages.Internal.MessageReceivers
{
    internal interface IMessageReceiverTypeMatcher
    {
        MessageReceiverKindEnum ReceiverType { get; }

        bool DoesMatch(MessageReceiverTypeMatchingDto receiverTypeMatchingDto);
    }
}
