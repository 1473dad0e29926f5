/*
 * Contract that asynchronously processes an AssignMessageToMissionSynchronizationContract and
 * returns only a Task.
 */
using DomainServices.Contracts.Messages;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    public interface IAssignMessageToMissionSynchronizationContractProcessor
    {
        Task Process(AssignMessageToMissionSynchronizationContract contract);
    }
}
