/*
 * Converts a REST processing status to the entity processing status as an extension method:
 * Rejected becomes InProcess, while Approved and any other value become Completed.
 */
using MiviZo.RestApi.Contracts.Message;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Helpers
{
    public static class MessageProcessingStatusMapHelper
    {
        public static MessageProcessingStatusEnum GetEntityMessageProcessingStatus(this RestApiMessageProcessingStatusEnum restApiMessageProcessingStatus)
        {
            return restApiMessageProcessingStatus switch
            {
                RestApiMessageProcessingStatusEnum.Rejected => MessageProcessingStatusEnum.InProcess,
                RestApiMessageProcessingStatusEnum.Approved => MessageProcessingStatusEnum.Completed,
                _ => MessageProcessingStatusEnum.Completed,
            };
        }
    }
}
