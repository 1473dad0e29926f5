/*
 * Form input for a message sub type. FillFromEntity copies the entity into the form, and GetEntity
 * writes the name, delete date and message type id onto a given entity or a new one.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.MessageSubTypes
{
    public class MessageSubTypeFormInputContract : IFormInputContract, IConvertableToEntity<MessageSubType>, IFillableFromEntity<MessageSubType>
    {
        public Guid? Id { get; set; }
        public string Name { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// Holds the parent message type's id, not the type itself; it maps to MessageTypeId on the
        /// entity.
        /// </summary>
        public Guid? MessageType { get; set; }

        public MessageSubTypeFormInputContract()
        {
        }

        public MessageSubTypeFormInputContract(MessageSubType messageSubType)
        {
            FillFromEntity(messageSubType);
        }

        public MessageSubType GetEntity(MessageSubType entity = null)
        {
            // Id is not copied, so an existing entity keeps its own key.
            entity ??= new MessageSubType();

            entity.Name = Name;
            entity.DeleteDate = DeleteDate;
            entity.MessageTypeId = MessageType;

            return entity;
        }

        public void FillFromEntity(MessageSubType entity)
        {
            Id = entity.Id;
            DeleteDate = entity.DeleteDate;
            Name = entity.Name;
            MessageType = entity.MessageTypeId;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            // Uniqueness is checked on Name only.
            return new UniqueValueContract(Id ?? default(Guid), [Name]);
        }
    }
}
