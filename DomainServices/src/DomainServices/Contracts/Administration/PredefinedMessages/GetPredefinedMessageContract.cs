/*
 * Read model of a predefined message: its id, its text and, when the entity's MessageType is not
 * null, that type as a MessageTypeContract. Otherwise Type is null.
 */
using System;
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.PredefinedMessages
{
    public class GetPredefinedMessageContract
    {
        public Guid Id { get; set; }

        public string Text { get; set; }

        public MessageTypeContract Type { get; set; }

        public GetPredefinedMessageContract(PredefinedMessage predefinedMessage)
        {
            this.Id = predefinedMessage.Id;
            this.Text = predefinedMessage.Text;
            this.Type = predefinedMessage.MessageType == null ? null : new MessageTypeContract(predefinedMessage.MessageType);
        }
    }
}
