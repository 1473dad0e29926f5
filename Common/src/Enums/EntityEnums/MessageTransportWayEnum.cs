using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The way a message is carried; see MessageTransportWayEnumHelper for the ways offered for
/// selection.
/// </summary>
[GenerateClientEnum]
public enum MessageTransportWayEnum
{
    [TranslationKey("MessageTransportWayEnum_Radio")]
    Radio = 1,
    [TranslationKey("MessageTransportWayEnum_Phone")]
    Phone = 2,
    [TranslationKey("MessageTransportWayEnum_Fax")]
    Fax = 3,
    [TranslationKey("MessageTransportWayEnum_Verbal")]
    Verbal = 4,
    [TranslationKey("MessageTransportWayEnum_System")]
    System = 5,
    [TranslationKey("MessageTransportWayEnum_Email")]
    [MessageTransportWayConfiguration(IsSentAsynchronously = true)]
    Email = 6,
    [TranslationKey("MessageTransportWayEnum_Commsvr")]
    Commsvr = 7,
    [TranslationKey("MessageTransportWayEnum_TetraSds")]
    TetraSds = 8,
    [TranslationKey("MessageTransportWayEnum_Dorbevex")]
    Dorbevex = 9,
}
