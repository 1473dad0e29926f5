namespace Common.Enums.EntityEnums;

/// <summary>
/// Who has viewed a message. A combination of flags; None means nobody has viewed it yet.
/// </summary>
[Flags]
public enum MessageViewStatusEnum
{
    None = 0,
    ViewedByReceiver = 1,
    ViewedByQualityManager = 2,
    ViewedByAssistant = 4,
    ViewedByRadio = 8,
}
