using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// Static helpers for MessageTransportWay. Cannot use extension methods because I want to use MessageTransportWayEnum in EF corewhich does not allow them.
/// </summary>
public static class MessageTransportWayEnumHelper
{
    /// <summary>
    /// The transport ways offered for selection. A new member must be added here to appear.
    /// </summary>
    public static List<MessageTransportWayEnum> GetMessageTranportWays()
    {
        return new List<MessageTransportWayEnum>()
        {

            MessageTransportWayEnum.Radio,
            MessageTransportWayEnum.Phone,
            MessageTransportWayEnum.Fax,
            MessageTransportWayEnum.Verbal,
            MessageTransportWayEnum.System,
            MessageTransportWayEnum.Email,
            MessageTransportWayEnum.Commsvr,
            MessageTransportWayEnum.TetraSds,
            MessageTransportWayEnum.Dorbevex,
        };
    }
}
