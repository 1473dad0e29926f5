/*
 * Read view of a message sub type. The constructor copies id and name and wraps the parent message
 * type in MessageTypeContract, leaving Type null when MessageType is null.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageTypes;

namespace DomainServices.Contracts.Administration.MessageSubTypes
{
    public class GetMessageSubTypeContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public MessageTypeContract Type { get; set; }
        public GetMessageSubTypeContract(MessageSubType messageSubType)
        {
            Id = messageSubType.Id;
            Name = messageSubType.Name;
            Type = messageSubType.MessageType == null
                ? null
                : new MessageTypeContract(messageSubType.MessageType);
        }
    }
}
