/*
 * Collects building parts in order, and Create applies each of them to a new Message. Because
 * parts run in the order added, a later part overwrites any field an earlier part set. Add and
 * AddIfNotNull return the builder so calls can be chained. AddStatusAndDate adds the date and
 * status parts that fit synchronous or asynchronous sending.
 */
using System;
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal.MessageBuilding.Definitions;
using DomainServices.Services.Messages.Internal.MessageBuilding.Definitions;

namespace DomainServices.Services.Messages.Internal.MessageBuilding;

internal class MessageBuilder
{
    /// <summary>
    /// Kept for the builder's lifetime, so calling Create twice applies the same parts to two
    /// separate messages.
    /// </summary>
    private readonly List<IMessageBuildingPartDefinition> partDefinitions = new();
    
    public MessageBuilder Add(IMessageBuildingPartDefinition partDefinition)
    {
        if (partDefinition == null)
        {
            throw new ArgumentNullException(nameof(partDefinition));
        }

        partDefinitions.Add(partDefinition);
        
        return this;
    }

    /// <summary>
    /// A null part is skipped here, whereas Add throws for null.
    /// </summary>
    public MessageBuilder AddIfNotNull(IMessageBuildingPartDefinition? partDefinition)
    {
        if (partDefinition == null)
        {
            return this;
        }
        
        return Add(partDefinition);
    }

    public Message Create()
    {
        Message message = new();
        
        foreach (IMessageBuildingPartDefinition partDefinition in partDefinitions)
        {
            partDefinition.Apply(message);
        }

        return message;
    }

    public MessageBuilder AddStatusAndDate(MessageStatusEnum status, DateTime date, bool isMessageSentAsynchronously, bool isStorybookMessagePrint = false)
    {
        Add(new MessageDateCreatedDefinition(date));

        // When sending asynchronously, the status is always ToSend, no DateSent part is added, and
        // isStorybookMessagePrint has no effect. When sending synchronously, DateSent is set to
        // date and the status is the one passed in, or NotUsed for a storybook print.
        if (isMessageSentAsynchronously)
        {
            Add(new MessageStatusDefinition(MessageStatusEnum.ToSend, date));
        }
        else
        {
            Add(new MessageDateSentDefinition(date));
            
            Add(new MessageStatusDefinition(isStorybookMessagePrint ? MessageStatusEnum.NotUsed : status, date));
        }

        return this;
    }
}
