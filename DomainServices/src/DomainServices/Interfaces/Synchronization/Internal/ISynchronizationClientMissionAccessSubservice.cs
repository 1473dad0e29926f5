/*
 * Processes one client mission access contract; the task carries no result.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.DepartmentStations;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientMissionAccessSubservice
{
    Task Process(
        SynchronizationSetClientMissionAccessContract contract
    );
}
