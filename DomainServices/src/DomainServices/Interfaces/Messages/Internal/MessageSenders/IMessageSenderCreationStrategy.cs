/*
 * Internal strategy contract in which DoesMatch tests a CreateMessageSenderDto, and
 * CreateMessageSender asynchronously builds the MessageSenderDto.
 */
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal.MessageSenders
{
    internal interface IMessageSenderCreationStrategy
    {
        bool DoesMatch(CreateMessageSenderDto createSenderDto);

        Task<MessageSenderDto> CreateMessageSender(CreateMessageSenderDto createSenderDto);
    }
}
