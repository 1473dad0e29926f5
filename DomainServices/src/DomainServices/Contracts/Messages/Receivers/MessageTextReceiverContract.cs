/*
 * Free-text receiver; it states the base kind Text again as an explicit override.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Messages.Receivers
{
    public class MessageTextReceiverContract : MessageReceiverContract
    {
        public override MessageReceiverKindEnum Type => MessageReceiverKindEnum.Text;
    }
}
