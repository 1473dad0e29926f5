/*
 * Id-and-name pair for a message type, with Id stored as Value; the parameterless constructor
 * leaves both unset.
 */
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Administration.MessageSubTypes
{
    public class MessageTypeContract
    {
        public Guid Value { get; set; }
        public string? Name { get; set; }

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
