using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageStatus. Cannot use extension methods because I want to use MessageStatusEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageStatusEnumHelper
{
    /// <summary>
    /// Lists the statuses offered to callers. A new enum member is not offered until it is added
    /// here.
    /// </summary>
    public static IEnumerable<MessageStatusEnum> GetMessageStatuses()
    {
        return new List<MessageStatusEnum>()
        {
            MessageStatusEnum.Canceled,
            MessageStatusEnum.Completed,
            MessageStatusEnum.Forwarded,
            MessageStatusEnum.Hidden,
            MessageStatusEnum.InProcess,
            MessageStatusEnum.NotDelivered,
            MessageStatusEnum.NotSent,
            MessageStatusEnum.NotUsed,
            MessageStatusEnum.Open,
            MessageStatusEnum.Sent,
            MessageStatusEnum.ToSend,
            MessageStatusEnum.ForwardedByQualityManager,
        };
    }

    /// <summary>
    /// Only Completed and Open. Each call returns a new list.
    /// </summary>
    public static IEnumerable<MessageStatusEnum> GetOpenCompletedMessageStatuses()
    {
        return new List<MessageStatusEnum>()
        {
            MessageStatusEnum.Completed,
            MessageStatusEnum.Open,
        };
    }
}
