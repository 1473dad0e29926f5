/*
 * Contract that assigns a Message to a mission id and returns a named tuple of the resulting
 * Message and an AssignMessageToMissionSynchronizationContract.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IAssignMessageToMissionService
    {
        Task<(Message Message, AssignMessageToMissionSynchronizationContract Contract)> Assign(Message message, Guid missionId);
    }
}
