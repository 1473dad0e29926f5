/*
 * Contract that returns a GetForwardMessageFormContract for a message, mission and role, and
 * forwards messages from a ForwardMessageContract.
 */
using DomainServices.Contracts.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IMessageForwardingService
    {
        Task<GetForwardMessageFormContract> GetForm(Guid messageId, Guid missionId, Guid roleId);

        Task ForwardMessage(ForwardMessageContract contract);
    }
}
