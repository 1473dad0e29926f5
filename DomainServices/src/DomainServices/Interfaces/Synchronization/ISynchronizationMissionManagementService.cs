/*
 * Per-mission synchronization management: refreshes a mission's settings by id, and enables or
 * disables a mission for a client given by name.
 */
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization
{
    public interface ISynchronizationMissionManagementService
    {
        Task RefreshMissionSynchronizationSettings(
            Guid missionId
        );

        Task SynchronizeMissionForClient(
            string clientName,
            Guid missionId
        );

        Task DisableMissionSynchronizationForClient(
            string clientName,
            Guid missionId
        );
    }
}
