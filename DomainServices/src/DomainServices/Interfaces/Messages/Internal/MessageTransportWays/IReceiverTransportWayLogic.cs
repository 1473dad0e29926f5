/*
 * Internal contract in which DoesMatch tests a MessageReceiverDto, and CalculateTransportWay
 * asynchronously computes a MessageTransportWayResultDto from a MessageDto and a category.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal.MessageTransportWays
{
    internal interface IReceiverTransportWayLogic
    {
        bool DoesMatch(MessageReceiverDto messageReceiverDto);

        Task<MessageTransportWayResultDto> CalculateTransportWay(MessageDto message, MessageCategoryEnum msgCategory);
    }
}
