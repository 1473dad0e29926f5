namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageTypeColor. Cannot use extension methods because I want to use MessageTypeColorEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageTypeColorEnumHelper
{
    /// <summary>
    /// Returns BasicColorEnum, not MessageTypeColorEnum. The order matches
    /// MissionPriorityColorEnumHelper.
    /// </summary>
    public static List<BasicColorEnum> GetMessageTypeColors()
    {
        return new List<BasicColorEnum>()
        {
            BasicColorEnum.Black,
            BasicColorEnum.Blue,
            BasicColorEnum.Brown,
            BasicColorEnum.Green,
            BasicColorEnum.Orange,
            BasicColorEnum.Pink,
            BasicColorEnum.Red,
            BasicColorEnum.Yellow,
        };
    }
}
