/*
 * Contract that adds a message from an AddMessageDto on behalf of a role id and returns an
 * AddMessageResultContract.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageAddingSubservice
    {
        Task<AddMessageResultContract> AddMessage(AddMessageDto messageDto, Guid roleId);
    }
}
