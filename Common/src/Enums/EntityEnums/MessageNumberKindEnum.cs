namespace Common.Enums.EntityEnums;

/// <summary>
/// The kind of a message number row; numbers of one kind are counted separately per mission.
/// </summary>
public enum MessageNumberKindEnum
{
    Child = 1,
}
