/*
 * Value and name pair for a message type. Value holds the entity's Id, and the empty constructor
 * leaves both properties unset.
 */
using System;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Administration.PredefinedMessages
{
    public class MessageTypeContract
    {
        public Guid Value { get; set; }

        public string Name { get; set; }

        public MessageTypeContract()
        {
        }

        public MessageTypeContract(MessageType messageType)
        {
            Value = messageType.Id;
            Name = messageType.Name;
        }
    }
}
