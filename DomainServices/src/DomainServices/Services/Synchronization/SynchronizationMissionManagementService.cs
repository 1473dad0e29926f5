/*
 * Drives mission synchronization on the master side. A mission-level refresh asks the clients
 * subservice which clients should start or stop synchronizing the mission. It then calls this
 * class's own per-client enable and disable methods for each of those clients. Every public method
 * hands its work to RunForSpecifiedRole with the Master role, a base-class method built on the
 * settings service, so that method decides whether the work runs. The missions subservice does the
 * per-client work, and this class only orders and logs it.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization;

public class SynchronizationMissionManagementService : BaseSynchronizationService, ISynchronizationMissionManagementService
{

    private readonly ISynchronizationMasterMissionsSubservice synchronizationMasterMissionsSubservice;

    private readonly ILogger logger;

    private readonly ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice;

    public SynchronizationMissionManagementService(ILogger logger, ISynchronizationSettingsService synchronizationSettingsService, ISynchronizationMasterMissionsSubservice synchronizationMasterMissionsSubservice, ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice) : base(synchronizationSettingsService)
    {
        this.logger = logger;
        this.synchronizationMasterMissionsSubservice = synchronizationMasterMissionsSubservice;
        this.synchronizationMasterClientsSubservice = synchronizationMasterClientsSubservice;
    }
    
    /// <summary>
    /// All clients to enable are processed before any client to disable, one at a time, each
    /// awaited before the next. If one call throws, the clients still left in both lists are not
    /// processed.
    /// </summary>
    public async Task RefreshMissionSynchronizationSettings(Guid missionId)
    {
        await RunForSpecifiedRole(SynchronizationRoleEnum.Master, async () =>
        {
            var result = await synchronizationMasterClientsSubservice.GetClientsSynchronizationChangesForMission(missionId);

            foreach (var client in result.ClientsToEnableSynchronization)
            {
                logger.WorkflowInfo($"Starting mission synchronization. MissionId: {missionId}, ClientName: {client}.");

                // Going through the public method instead of the subservice means each client's
                // work passes through RunForSpecifiedRole again, nested inside the outer call.
                await SynchronizeMissionForClient(client, missionId);
            }

            foreach (var client in result.ClientsToDisableSynchronization)
            {
                logger.WorkflowInfo($"Disabling mission synchronization. MissionId: {missionId}, ClientName: {client}.");

                await DisableMissionSynchronizationForClient(client, missionId);
            }
        });
    }

    /// <summary>
    /// Single-client entry point; RefreshMissionSynchronizationSettings also uses it for each
    /// client it enables.
    /// </summary>
    public async Task SynchronizeMissionForClient(string clientName, Guid missionId)
    {
        await RunForSpecifiedRole(SynchronizationRoleEnum.Master, async () =>
        {
            await synchronizationMasterMissionsSubservice.SynchronizeMissionForClient(clientName, missionId);
        });
    }

    /// <summary>
    /// Counterpart of SynchronizeMissionForClient, used the same way for clients whose
    /// synchronization is being disabled.
    /// </summary>
    public async Task DisableMissionSynchronizationForClient(string clientName, Guid missionId)
    {
        await RunForSpecifiedRole(SynchronizationRoleEnum.Master, async () =>
        {
            await synchronizationMasterMissionsSubservice.DisableMissionSynchronizationForClient(clientName, missionId);
        });
    }

}
