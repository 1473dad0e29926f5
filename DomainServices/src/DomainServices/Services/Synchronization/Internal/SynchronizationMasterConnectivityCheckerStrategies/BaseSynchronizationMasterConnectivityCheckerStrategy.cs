/*
 * Base for master-side connectivity strategies. It hands the broker provider to the shared
 * connectivity base and keeps the connection state service. Derived strategies update that service
 * with the outcome of each check.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationMasterConnectivityCheckerStrategies;

public abstract class BaseSynchronizationMasterConnectivityCheckerStrategy : BaseSynchronizationConnectivityCheckerStrategy
{
    protected readonly ISynchronizationMasterConnectionStateService synchronizationMasterConnectionStateService;

    protected BaseSynchronizationMasterConnectivityCheckerStrategy(
        ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationMasterConnectionStateService synchronizationMasterConnectionStateService)
        : base(synchronizationRabbitProvider) =>
        this.synchronizationMasterConnectionStateService = synchronizationMasterConnectionStateService;
}
