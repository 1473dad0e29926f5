using MiviZo.RestApi.Contracts.Message;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Helpers
{
    public static class MessageCategoryMapHelper
    {
        /// <summary>
        /// Returns null for internal categories the interface does not expose, so callers must
        /// handle a missing category.
        /// </summary>
        public static RestApiMessageCategoryEnum? GetRestApiMessageCategory(MessageCategoryEnum messageCategory)
        {
            return messageCategory switch
            {
                MessageCategoryEnum.Info => RestApiMessageCategoryEnum.Info,
                MessageCategoryEnum.Task => RestApiMessageCategoryEnum.Task,
                MessageCategoryEnum.Alarm => RestApiMessageCategoryEnum.Alarm,
                _ => null,
            };
        }

        /// <summary>
        /// Null and unknown interface values both default to Info, so inbound messages always get a
        /// category.
        /// </summary>
        public static MessageCategoryEnum GetEntityMessageCategory(RestApiMessageCategoryEnum? restApiMessageCategory)
        {
            if (restApiMessageCategory is null)
            {
                return MessageCategoryEnum.Info;
            }

            // Info is covered by the fallback arm.
            return restApiMessageCategory switch
            {
                RestApiMessageCategoryEnum.Task => MessageCategoryEnum.Task,
                RestApiMessageCategoryEnum.Alarm => MessageCategoryEnum.Alarm,
                RestApiMessageCategoryEnum.StateLocationNotificationMessage => MessageCategoryEnum.StateLocationNotificationMessage,
                _ => MessageCategoryEnum.Info,
            };
        }
    }
}
