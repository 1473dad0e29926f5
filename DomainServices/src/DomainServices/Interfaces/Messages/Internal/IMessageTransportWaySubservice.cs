/*
 * Internal contract that asynchronously computes a MessageTransportWayResultDto from a MessageDto
 * and a MessageCategoryEnum.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IMessageTransportWaySubservice
    {
        Task<MessageTransportWayResultDto> CalculateTransportWayForReceiver(MessageDto message, MessageCategoryEnum msgCategory);
    }
}
