/*
 * Form model for a predefined message that copies Text and the message type id to and from the
 * PredefinedMessage entity. GetUniqueValueContract supplies Id and Text for uniqueness checks. No
 * code in this class fills or reads MessageTypeName.
 */
using System;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using System.Collections.Generic;

namespace DomainServices.Contracts.Administration.PredefinedMessages
{
    public class FormPredefinedMessageInputContract : IFormInputContract, IConvertableToEntity<PredefinedMessage>, IFillableFromEntity<PredefinedMessage>
    {
        public Guid? Id { get; set; }

        public string Text { get; set; }

        public Guid? MessageType { get; set; }

        public string MessageTypeName { get; set; }

        public FormPredefinedMessageInputContract()
        {
        }

        public FormPredefinedMessageInputContract(PredefinedMessage predefinedMessage, bool forExport)
        {
            this.FillFromEntity(predefinedMessage);
            // With forExport set, the message type id is cleared after filling, so the exported
            // copy carries no message type id.
            if (forExport)
            {
                MessageType = null;
            }
        }

        public PredefinedMessage GetEntity(PredefinedMessage entity = null)
        {
            // A new entity is made when none is passed. Id is not copied onto the entity.
            entity ??= new();
            entity.Text = Text;
            entity.MessageTypeId = MessageType;
            return entity;
        }

        public void FillFromEntity(PredefinedMessage entity)
        {
            Id = entity.Id;
            Text = entity.Text;
            MessageType = entity.MessageTypeId;
        }

        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? Guid.Empty, new List<string> { Text });
        }
    }
}
