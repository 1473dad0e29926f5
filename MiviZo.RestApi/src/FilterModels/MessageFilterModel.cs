/*
 * Message query criteria: a non-nullable group key, plus an optional transport way, an optional
 * status and an optional status to exclude.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.FilterModels
{
    public class MessageFilterModel
    {
        public Guid MessageGroupKey { get; set; }

        public MessageTransportWayEnum? MessageTransportWay { get; set; }

        public MessageStatusEnum? MessageStatus { get; set; }

        public MessageStatusEnum? MessageStatusToExclude { get; set; }
    }
}
