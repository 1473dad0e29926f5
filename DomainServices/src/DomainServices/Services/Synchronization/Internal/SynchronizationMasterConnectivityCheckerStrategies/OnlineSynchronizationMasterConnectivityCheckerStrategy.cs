/*
 * Applies the same broker-only decision as the offline strategy. A passing inherited broker check
 * refreshes the last broker connection date and marks the master connected. A failing check marks
 * it disconnected.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationMasterConnectivityCheckerStrategies;

public class OnlineSynchronizationMasterConnectivityCheckerStrategy : BaseSynchronizationMasterConnectivityCheckerStrategy
{
    private readonly ISynchronizationConnectivitySubservice synchronizationConnectivitySubservice;

    public OnlineSynchronizationMasterConnectivityCheckerStrategy(
        ISynchronizationConnectivitySubservice synchronizationConnectivitySubservice,
        ISynchronizationMasterConnectionStateService synchronizationMasterConnectionStateService,
        ISynchronizationRabbitProvider synchronizationRabbitProvider
    ) : base(synchronizationRabbitProvider, synchronizationMasterConnectionStateService)
    {
        this.synchronizationConnectivitySubservice = synchronizationConnectivitySubservice;
    }

    public override async Task CheckConnectivity()
    {
        // The broker check alone decides the state; nothing else is queried before updating it.
        var isConnectedToRabbit = CheckConnectionToRabbit();

        if (isConnectedToRabbit)
        {
            // The date refresh is awaited first, so the connected state is written only after it
            // completes. A disconnected result leaves the date unchanged.
            await synchronizationConnectivitySubservice.TryUpdateLastBrokerConnectionDate();
            await synchronizationMasterConnectionStateService.UpdateConnectionState(isConnectedToMaster: true);
        }
        else
        {
            await synchronizationMasterConnectionStateService.UpdateConnectionState(isConnectedToMaster: false);
        }
    }
}
