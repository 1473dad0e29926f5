namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageViewStatus. Cannot use extension methods because I want to use MessageViewStatusEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageViewStatusEnumHelper
{
    /// <summary>
    /// Reduces a flag combination to just ViewedByReceiver, or None if that flag is not set. All
    /// other flags are dropped.
    /// </summary>
    public static MessageViewStatusEnum GetViewedByReceiverOrNone(this MessageViewStatusEnum messageViewStatus)
    {
        return messageViewStatus.HasFlag(MessageViewStatusEnum.ViewedByReceiver) ? MessageViewStatusEnum.ViewedByReceiver : MessageViewStatusEnum.None;
    }
}
