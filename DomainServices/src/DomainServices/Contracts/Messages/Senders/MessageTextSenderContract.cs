/*
 * Free-text sender; its only addition to the base is reporting kind Text.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Messages.Senders
{
    public class MessageTextSenderContract : MessageSenderContract
    {
        public override MessageSenderKindEnum Type => MessageSenderKindEnum.Text;
    }
}
