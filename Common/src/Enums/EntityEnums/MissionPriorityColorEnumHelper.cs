namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MissionPriorityColor. Cannot use extension methods because I want to use MissionPriorityColorEnum in EF corewhich does not allow them.
/// </summary>
public static class MissionPriorityColorEnumHelper
{
    /// <summary>
    /// The same eight colours in the same order as the message type colours, but using a separate
    /// enum.
    /// </summary>
    public static List<MissionPriorityColorEnum> GetMissionPriorityColors()
    {
        return new List<MissionPriorityColorEnum>()
        {
            MissionPriorityColorEnum.Black,
            MissionPriorityColorEnum.Blue,
            MissionPriorityColorEnum.Brown,
            MissionPriorityColorEnum.Green,
            MissionPriorityColorEnum.Orange,
            MissionPriorityColorEnum.Pink,
            MissionPriorityColorEnum.Red,
            MissionPriorityColorEnum.Yellow,
        };
    }
}
