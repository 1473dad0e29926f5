/*
 * Contract that reports as a bool whether a MessageCategoryEnum value allows marking as noted.
 */
using Common.Attributes;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageMarkAsNotedValidatorSubservice
    {
        bool CanMarkAsNoted(MessageCategoryEnum category);
    }
}
