namespace Common.Enums.EntityEnums;

/// <summary>
/// The kind of a message receiver; a receiver with no related entity is a free text receiver.
/// </summary>
public enum MessageReceiverKindEnum
{
    Text = 1,
    Role = 2,
    Department = 3,
    AllDepartments = 4,
    Mission = 5,
    MissionResource = 6,
    OrganogramArea = 7,
    ReceiverGroup = 8,
}
