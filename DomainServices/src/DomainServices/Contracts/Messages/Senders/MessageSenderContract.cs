/*
 * Abstract base for sender entries with id, name and short name; every concrete sender must
 * override Type with its kind.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using System;

namespace DomainServices.Contracts.Messages.Senders
{
    public abstract class MessageSenderContract : IMessageSender
    {
        public abstract MessageSenderKindEnum Type { get; }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
