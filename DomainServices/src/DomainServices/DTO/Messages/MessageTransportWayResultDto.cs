/*
 * Pairs a message transport way with a flag saying whether it is sent asynchronously.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Messages
{
    public class MessageTransportWayResultDto
    {
        public MessageTransportWayEnum MessageTransportWay { get; set; }

        public bool IsSentAsynchronously { get; set; }
    }
}
