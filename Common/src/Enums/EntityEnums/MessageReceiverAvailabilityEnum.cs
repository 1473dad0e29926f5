namespace Common.Enums.EntityEnums;

/// <summary>
/// Whether a receiver is online; Mixed when only some members of a group receiver are.
/// </summary>
public enum MessageReceiverAvailabilityEnum
{
    Offline = 0,
    Online = 1,
    Mixed = 2,
}
