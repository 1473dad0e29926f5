/*
 * Receiver group entry; it differs from its base only by reporting kind ReceiverGroup.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageGroupReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.ReceiverGroup;
    }
}
