namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageAccuracy. Cannot use extension methods because I want to use MessageAccuracyEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageAccuracyEnumHelper
{
    /// <summary>
    /// Each call returns a new list, so callers may modify it without affecting others.
    /// </summary>
    public static IEnumerable<MessageAccuracyEnum> GetMessageAccuracies()
    {
        return new List<MessageAccuracyEnum>()
        {
            MessageAccuracyEnum.Content,
            MessageAccuracyEnum.Exact,
        };
    }
}
