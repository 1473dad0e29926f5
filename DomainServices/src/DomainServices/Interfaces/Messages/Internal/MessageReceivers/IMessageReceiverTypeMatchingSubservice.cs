/*
 * Internal contract that maps a MessageReceiverTypeMatchingDto to a single MessageReceiverKindEnum
 * value.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;

namespace DomainServices.Interfaces.Messages.Internal.MessageReceivers
{
    internal interface IMessageReceiverTypeMatchingSubservice
    {
        MessageReceiverKindEnum GetMatchingReceiverType(MessageReceiverTypeMatchingDto receiverTypeMatchingDto);
    }
}
