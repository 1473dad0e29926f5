/*
 * Guards the mark-as-noted operation: it throws InvalidOperationException, naming the category,
 * when the validator rejects that category, and returns with no effect otherwise.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using System;

namespace DomainServices.Services.Messages.Internal;

internal class MessageMarkAsNotedValidationSubservice : IMessageMarkAsNotedValidationSubservice
{
    private readonly IMessageMarkAsNotedValidatorSubservice validator;

    public MessageMarkAsNotedValidationSubservice(IMessageMarkAsNotedValidatorSubservice validator)
    {
        this.validator = validator;
    }

    public void ValidateMessageCategory(MessageCategoryEnum messageCategory)
    {
        if (!validator.CanMarkAsNoted(messageCategory))
        {
            throw new InvalidOperationException($"Cannot mark as noted a message of category '{messageCategory}'.");
        }
    }
}
