/*
 * Import form of a message sub type. The base constructor copies the entity, then MessageType is
 * cleared and only its name is kept, null when that navigation is null.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageSubTypes;

namespace DomainServices.Contracts.Import
{
    public class MessageSubTypeImportContract : MessageSubTypeFormInputContract
    {
        public MessageSubTypeImportContract()
        { }

        public MessageSubTypeImportContract(MessageSubType messageSubType)
            : base(messageSubType)
        {
            MessageType = null;

            MessageTypeName = messageSubType.MessageType?.Name;
        }

        public string? MessageTypeName { get; set; }
    }
}
