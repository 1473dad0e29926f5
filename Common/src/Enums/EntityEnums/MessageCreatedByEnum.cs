namespace Common.Enums.EntityEnums;

/// <summary>
/// Who created a forwarded message on behalf of the receiver, when it was not the receiver.
/// </summary>
public enum MessageCreatedByEnum
{
    QualityManager = 1,
    Assistant = 2,
}
