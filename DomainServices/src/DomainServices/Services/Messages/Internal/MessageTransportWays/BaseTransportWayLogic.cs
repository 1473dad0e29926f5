/*
 * Shares one fixed list of accepted transport ways with the receiver-specific logic classes, which
 * replace any requested way outside it with Radio.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Messages.Internal.MessageTransportWays;

internal abstract class BaseTransportWayLogic
{
    protected static readonly MessageTransportWayEnum[] availableTransportWays =
    {
        MessageTransportWayEnum.Radio,
        MessageTransportWayEnum.Email,
        MessageTransportWayEnum.Verbal,
        MessageTransportWayEnum.Fax,
        MessageTransportWayEnum.Phone,
        MessageTransportWayEnum.Commsvr,
        MessageTransportWayEnum.TetraSds
    };
}
