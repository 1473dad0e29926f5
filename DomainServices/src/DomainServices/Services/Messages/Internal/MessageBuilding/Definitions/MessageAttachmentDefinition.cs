/*
 * Building part that appends one attachment, copied from a DTO, to a Message's attachment list.
 * The DTO is required at construction, and Apply creates the list when it is null, so it works on
 * a freshly built Message.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using System;
using System.Collections.Generic;

namespace DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

internal class MessageAttachmentDefinition : IMessageBuildingPartDefinition
{
    public MessageAttachmentDto MessageAttachment { get; }
    
    public MessageAttachmentDefinition(MessageAttachmentDto messageAttachment)
    {
        MessageAttachment = messageAttachment ?? throw new ArgumentNullException(nameof(messageAttachment));
    }

    public void Apply(Message message)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        if (message.Attachments == null)
        {
            message.Attachments = new List<MessageAttachment>();
        }

        // Each Apply adds a new entity, so applying the same instance twice yields two entries
        // with equal name, file id and category.
        message.Attachments.Add(new MessageAttachment
        {
            Name = MessageAttachment.Name,
            DocumentArchiveFileId = MessageAttachment.DocumentArchiveFileId,
            FileCategory = MessageAttachment.FileCategory
        });
    }
}
