using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IMessageMarkAsNotedValidationSubservice
    {
        /// <summary>
        /// Checks whether the category of a message matches the category required
        /// for marking messages as read. If not, an exception is thrown.
        /// </summary>        
        void ValidateMessageCategory(MessageCategoryEnum messageCategory);
    }
}
