namespace Common.Enums.EntityEnums;

/// <summary>
/// The kind of a message sender; a sender with no related entity is a free text sender.
/// </summary>
public enum MessageSenderKindEnum
{
    Text = 1,
    Role = 2,
    MissionResource = 3,
    OrganogramArea = 4,
}
