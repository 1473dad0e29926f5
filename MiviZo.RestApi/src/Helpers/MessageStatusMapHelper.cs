/*
 * Converts message state between the entity pair of status and view status and the single REST
 * status. GetRestApiMessageStatus folds both entity fields into one value, while
 * GetEntityMessageStatus and GetEntityMessageViewStatus split a REST value back into the two
 * fields.
 */
using MiviZo.RestApi.Contracts.Message;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Helpers
{
    public static class MessageStatusMapHelper
    {
        public static RestApiMessageStatusEnum GetRestApiMessageStatus(MessageStatusEnum entityMessageStatus, MessageViewStatusEnum entityMessageViewStatus)
        {
            // The is-pattern binds tighter than &&, so this reads as (Open or InProcess) and view
            // status None. For example, InProcess with None gives Unread, and InProcess with
            // ViewedByReceiver gives ProcessedRemoved. Open with any other view status falls
            // through to the switch and ends as Invalid.
            if (entityMessageStatus is MessageStatusEnum.Open or MessageStatusEnum.InProcess && entityMessageViewStatus == MessageViewStatusEnum.None)
            {
                return RestApiMessageStatusEnum.Unread; // "Nepočítané"
            }
            else
            if (entityMessageStatus is MessageStatusEnum.Open or MessageStatusEnum.InProcess && entityMessageViewStatus == MessageViewStatusEnum.ViewedByReceiver)
            {
                return RestApiMessageStatusEnum.ProcessedRemoved; // "Spracované"
            }

            return entityMessageStatus switch
            {
                MessageStatusEnum.ToSend => RestApiMessageStatusEnum.Sending,
                MessageStatusEnum.Sent => RestApiMessageStatusEnum.Sent,
                MessageStatusEnum.NotSent => RestApiMessageStatusEnum.NotSent,
                _ => RestApiMessageStatusEnum.Invalid,
            };
        }

        /// <summary>
        /// Unread, ProcessedRemoved and any other unlisted value map back to Open.
        /// </summary>
        public static MessageStatusEnum GetEntityMessageStatus(RestApiMessageStatusEnum restApiMessageStatus)
        {
            return restApiMessageStatus switch
            {
                RestApiMessageStatusEnum.Sending => MessageStatusEnum.ToSend,
                RestApiMessageStatusEnum.Sent => MessageStatusEnum.Sent,
                RestApiMessageStatusEnum.NotSent => MessageStatusEnum.NotSent,
                _ => MessageStatusEnum.Open,
            };
        }

        /// <summary>
        /// Unread with ViewedByReceiver passed in stays ViewedByReceiver, while Unread with null
        /// gives None. Invalid always gives None.
        /// </summary>
        public static MessageViewStatusEnum GetEntityMessageViewStatus(RestApiMessageStatusEnum restApiMessageStatus, MessageViewStatusEnum? actualMessageViewStatus = null)
        {
            if (restApiMessageStatus == RestApiMessageStatusEnum.Unread && actualMessageViewStatus == MessageViewStatusEnum.ViewedByReceiver ||
                restApiMessageStatus is RestApiMessageStatusEnum.ProcessedRemoved or RestApiMessageStatusEnum.Sending or RestApiMessageStatusEnum.Sent or RestApiMessageStatusEnum.NotSent)
            {
                return MessageViewStatusEnum.ViewedByReceiver;
            }
            return MessageViewStatusEnum.None;
        }
    }
}
