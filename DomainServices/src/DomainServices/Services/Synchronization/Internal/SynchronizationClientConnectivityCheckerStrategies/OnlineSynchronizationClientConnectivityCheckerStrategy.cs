/*
 * Connectivity strategy used while the client is online. Its check completes immediately without
 * probing the broker or the master and changes no state.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationClientConnectivityCheckerStrategies;

public class OnlineSynchronizationClientConnectivityCheckerStrategy : BaseSynchronizationClientConnectivityCheckerStrategy
{
    private readonly ISynchronizationConnectivitySubservice synchronizationConnectivitySubservice;
    private readonly ISynchronizationClientConnectionStateService synchronizationClientConnectionStateService;
    private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;
    private readonly ISynchronizationClientDataSendingSubservice synchronizationClientDataSendingSubservice;

    /// <summary>
    /// The RabbitMQ provider, settings service, internal client provider and ping history are
    /// forwarded to the base class. The remaining services are kept in fields on this instance.
    /// </summary>
    public OnlineSynchronizationClientConnectivityCheckerStrategy(
        ISynchronizationConnectivitySubservice synchronizationConnectivitySubservice,
        ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationSettingsService synchronizationSettingsService,
        ISynchronizationInternalClientProvider synchronizationInternalClientProvider,
        ISynchronizationClientConnectionStateService synchronizationClientConnectionStateService,
        ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice,
        ISynchronizationClientDataSendingSubservice synchronizationClientDataSendingSubservice,
        ISynchronizationPingResultHistory synchronizationPingResultHistory) : base(synchronizationRabbitProvider, synchronizationSettingsService, synchronizationInternalClientProvider, synchronizationPingResultHistory)
    {
        this.synchronizationConnectivitySubservice = synchronizationConnectivitySubservice;
        this.synchronizationClientConnectionStateService = synchronizationClientConnectionStateService;
        this.synchronizationClientDataSendingSubservice = synchronizationClientDataSendingSubservice;
        this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
    }

    /// <summary>
    /// Returns an already completed task. Callers awaiting it resume at once, and no connection
    /// date or connection state is updated.
    /// </summary>
    public override Task CheckConnectivity()
    {
        return Task.CompletedTask;
    }
}
