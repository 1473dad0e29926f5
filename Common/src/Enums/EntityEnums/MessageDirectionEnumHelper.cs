namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageDirection. Cannot use extension methods because I want to use MessageDirectionEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageDirectionEnumHelper
{
    /// <summary>
    /// A new list per call, in the order callers will display it.
    /// </summary>
    public static IEnumerable<MessageDirectionEnum> GetMessageDirections()
    {
        return new List<MessageDirectionEnum>()
        {
            MessageDirectionEnum.Incoming,
            MessageDirectionEnum.Outgoing,
        };
    }
}
