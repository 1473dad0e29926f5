/*
 * Reports one role's processing status for a message, with optional text alongside it.
 */
using MiviZo.RestApi.Contracts.Base;
using System;

namespace MiviZo.RestApi.Contracts.Message
{
    public class MessageStatusProcessingRestApiContract : BaseRestApiContract
    {
        public Guid RoleId { get; set; }
        public RestApiMessageProcessingStatusEnum MessageProcessingStatus { get; set; }
        public string MessageProcessingText { get; set; }
    }
}
