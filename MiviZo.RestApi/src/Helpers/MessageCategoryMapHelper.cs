/*
 * Translates message categories between the entity enum and the REST enum. The two directions
 * differ in how they treat a value with no matching arm: the outbound extension yields null, while
 * the inbound method falls back.
 */
using MiviZo.RestApi.Contracts.Message;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Helpers
{
    public static class MessageCategoryMapHelper
    {
        /// <summary>
        /// Extension method in which each of the four named entity categories maps to its
        /// same-named REST value. Any other entity category returns null rather than a default, so
        /// callers must handle a missing REST category.
        /// </summary>
        public static RestApiMessageCategoryEnum? GetRestApiMessageCategory(this MessageCategoryEnum messageCategory)
        {
            return messageCategory switch
            {
                MessageCategoryEnum.Message => RestApiMessageCategoryEnum.Message,
                MessageCategoryEnum.Note => RestApiMessageCategoryEnum.Note,
                MessageCategoryEnum.ElsMessage => RestApiMessageCategoryEnum.ElsMessage,
                MessageCategoryEnum.ExternalMessage => RestApiMessageCategoryEnum.ExternalMessage,
                _ => null,
            };
        }

        /// <summary>
        /// Null and unknown interface values both default to Message, so inbound messages always get a
        /// category.
        /// </summary>
        public static MessageCategoryEnum GetEntityMessageCategory(RestApiMessageCategoryEnum? restApiMessageCategory)
        {
            if (restApiMessageCategory is null)
            {
                return MessageCategoryEnum.Message;
            }

            // Message is covered by the fallback arm.
            return restApiMessageCategory switch
            {
                RestApiMessageCategoryEnum.Note => MessageCategoryEnum.Note,
                RestApiMessageCategoryEnum.ElsMessage => MessageCategoryEnum.ElsMessage,
                RestApiMessageCategoryEnum.ExternalMessage => MessageCategoryEnum.ExternalMessage,
                _ => MessageCategoryEnum.Message,
            };
        }
    }
}
