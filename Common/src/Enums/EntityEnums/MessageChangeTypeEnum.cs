namespace Common.Enums.EntityEnums;

/// <summary>
/// What changed on a message, reported with message change events.
/// </summary>
public enum MessageChangeTypeEnum
{
    Content = 1,
    Status = 2,
    Mission = 3,
    Attachment = 4,
    MapAddress = 5,
    Processing = 6,
    MarkedAsViewed = 7,
    NumberAssigned = 8,
    MessageList = 9,
    IsFavouriteChangedToTrue = 10,
    IsNewsMessageChanged = 11,
    IsPressReleaseChanged = 12,
    IsSituationReportChanged = 13,
}
