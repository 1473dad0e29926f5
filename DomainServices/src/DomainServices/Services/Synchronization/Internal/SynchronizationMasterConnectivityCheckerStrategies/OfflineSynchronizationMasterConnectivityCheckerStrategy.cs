/*
 * Sets the master connection state from the broker check alone. When the inherited broker check
 * passes, it refreshes the last broker connection date and marks the master connected. Otherwise
 * it marks the master disconnected.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationMasterConnectivityCheckerStrategies;

public class OfflineSynchronizationMasterConnectivityCheckerStrategy : BaseSynchronizationMasterConnectivityCheckerStrategy
{
    private readonly ISynchronizationConnectivitySubservice synchronizationConnectivitySubservice;

    public OfflineSynchronizationMasterConnectivityCheckerStrategy(
        ISynchronizationConnectivitySubservice synchronizationConnectivitySubservice,
        ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationMasterConnectionStateService synchronizationMasterConnectionStateService
    ) : base(synchronizationRabbitProvider, synchronizationMasterConnectionStateService)
    {
        this.synchronizationConnectivitySubservice = synchronizationConnectivitySubservice;
    }

    public override async Task CheckConnectivity()
    {
        // The broker check is the only input to this decision; no request is sent to any other
        // node here.
        var isConnectedToRabbit = CheckConnectionToRabbit();

        if (isConnectedToRabbit)
        {
            // The date update is awaited before the state change, so "connected" is recorded only
            // after the date attempt finishes. The date is not touched on the disconnected path.
            await synchronizationConnectivitySubservice.TryUpdateLastBrokerConnectionDate();
            await synchronizationMasterConnectionStateService.UpdateConnectionState(isConnectedToMaster: true);
        }
        else
        {
            await synchronizationMasterConnectionStateService.UpdateConnectionState(isConnectedToMaster: false);
        }
    }
}
