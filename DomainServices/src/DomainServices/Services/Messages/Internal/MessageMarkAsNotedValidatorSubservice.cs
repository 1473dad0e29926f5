/*
 * Lets only the Message and Note categories be marked as noted; every other category returns
 * false, which makes the validation subservice throw.
 */
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Messages.Internal;
using System.Linq;

namespace DomainServices.Services.Messages.Internal;

internal class MessageMarkAsNotedValidatorSubservice : IMessageMarkAsNotedValidatorSubservice
{
    private static readonly MessageCategoryEnum[] validCategories =
    {
        MessageCategoryEnum.Message,
        MessageCategoryEnum.Note
    };

    public bool CanMarkAsNoted(MessageCategoryEnum category)
    {
        return validCategories.Contains(category);
    }
}
