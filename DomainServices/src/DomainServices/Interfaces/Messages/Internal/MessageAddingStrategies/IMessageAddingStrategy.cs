/*
 * Internal strategy contract in which CanBeApplied tells whether this strategy handles an
 * AddMessageDto, and AddMessage adds that message for an active role.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal.MessageAddingStrategies
{
    internal interface IMessageAddingStrategy
    {
        bool CanBeApplied(AddMessageDto addMessageDto);

        Task<AddMessageResultContract> AddMessage(AddMessageDto addMessageDto, Guid activeRoleId);
    }
}
