namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessagePriority. Cannot use extension methods because I want to use MessagePriorityEnum in EF corewhich does not allow them.
/// </summary>
public static class MessagePriorityEnumHelper
{
    /// <summary>
    /// Ordered from low to high. Callers may depend on this order for display.
    /// </summary>
    public static IEnumerable<MessagePriorityEnum> GetMessagePriorities()
    {
        return new List<MessagePriorityEnum>()
        {
            MessagePriorityEnum.Low,
            MessagePriorityEnum.Normal,
            MessagePriorityEnum.High,
        };
    }
}
