/*
 * Checks the client's link to the synchronization broker by picking a strategy on every call. When
 * the connection state service reports connected, an online checker strategy is built; otherwise
 * an offline one is built. Each strategy receives this instance and its own subset of the injected
 * services. The base class gets the connection state service, and this class supplies storage for
 * the last broker connection date. That date is written to the first client record, and a static
 * copy is kept, which the read hook returns without going to the database. Deleting the Rabbit
 * connection also records the connection state as false.
 */
using DomainModel.Entitites;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal;

/// <summary>
/// Overrides CheckForConnectivity, DeleteRabbitConnection and the two broker-date hooks of
/// BaseSynchronizationConnectivitySubservice.
/// </summary>
public class SynchronizationClientConnectivitySubservice : BaseSynchronizationConnectivitySubservice,
    ISynchronizationConnectivitySubservice
{
    private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;
    private readonly ISynchronizationQueueManager synchronizationQueueManager;
    private readonly ISynchronizationInternalClientProvider synchronizationInternalClientProvider;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly ISynchronizationClientDataSendingSubservice synchronizationClientDataSendingSubservice;
    /// <summary>
    /// The same instance is also passed to the base constructor. Here it decides which strategy is
    /// built.
    /// </summary>
    private readonly ISynchronizationClientConnectionStateService synchronizationClientConnectionStateService;
    private readonly ISynchronizationSessionSubservice synchronizationSessionSubservice;

    /// <summary>
    /// Only the offline strategy receives this history.
    /// </summary>
    private readonly IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory
        offlineConnectivityCheckerStrategyResultHistory;

    private readonly ISynchronizationPingResultHistory synchronizationPingResultHistory;
    /// <summary>
    /// Only the online strategy receives this subservice.
    /// </summary>
    private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;
    private readonly IRepository<SynchronizationClient> synchronizationClientRepository;
    /// <summary>
    /// Only the offline strategy receives the session manager.
    /// </summary>
    private readonly IUserSessionManager userSessionManager;

    public SynchronizationClientConnectivitySubservice(IUserSessionManager userSessionManager,

        ISynchronizationInternalClientProvider synchronizationInternalClientProvider,
        ISynchronizationSettingsService synchronizationSettingsService,
        ISynchronizationClientConnectionStateService synchronizationClientConnectionStateService,
        ISynchronizationSessionSubservice synchronizationSessionSubservice,
        ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationQueueManager synchronizationQueueManager,
        ISynchronizationClientDataSendingSubservice synchronizationClientDataSendingSubservice,
        IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory offlineConnectivityCheckerStrategyResultHistory,
        ISynchronizationPingResultHistory synchronizationPingResultHistory,
        ISynchronizationClientSynchronizationModeSubservice
            synchronizationClientSynchronizationModeSubservice,
        IRepository<SynchronizationClient> synchronizationClientRepository
    ) :
        base(
            synchronizationClientConnectionStateService)
    {
        this.userSessionManager = userSessionManager;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.synchronizationSessionSubservice = synchronizationSessionSubservice;
        this.synchronizationClientConnectionStateService = synchronizationClientConnectionStateService;
        this.synchronizationRabbitProvider = synchronizationRabbitProvider;
        this.synchronizationInternalClientProvider = synchronizationInternalClientProvider;
        this.synchronizationQueueManager = synchronizationQueueManager;
        this.synchronizationClientDataSendingSubservice = synchronizationClientDataSendingSubservice;
        this.offlineConnectivityCheckerStrategyResultHistory = offlineConnectivityCheckerStrategyResultHistory;
        this.synchronizationPingResultHistory = synchronizationPingResultHistory;
        this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
        this.synchronizationClientRepository = synchronizationClientRepository;
    }

    public override async Task CheckForConnectivity()
    {
        // A new strategy object is created on every check, so the choice follows the current
        // connection state and no strategy object is reused between calls.
        var strategy = GetValidConnectivityCheckerStrategy();
        await strategy.CheckConnectivity();
    }

    /// <summary>
    /// This field is static, so the value is shared by every instance in the process. It is null
    /// until the first save and is never read back from the database in this class.
    /// </summary>
    private static DateTime? lastBrokerConnectionDateSavedToDatabase;

    /// <summary>
    /// Reads the first client row, sets LastQueueBrokerDate on it and updates it. The static copy
    /// changes only after UpdateAsync returns, so a failed update leaves the cached value as it
    /// was. If no client row exists, setting the property throws NullReferenceException.
    /// </summary>
    protected override async Task SaveLastBrokerConnectionDateToDatabase(DateTime? lastConnectionBrokerDate)
    {
        var synchronizationClientEntity = await synchronizationClientRepository.GetFirstOrDefaultAsync();
        synchronizationClientEntity.LastQueueBrokerDate = lastConnectionBrokerDate;
        await synchronizationClientRepository.UpdateAsync(synchronizationClientEntity);
        lastBrokerConnectionDateSavedToDatabase = lastConnectionBrokerDate;
    }

    /// <summary>
    /// The online strategy gets the ping history, the mode subservice and the data sending
    /// subservice. The offline strategy additionally gets the session, queue and user session
    /// services and the offline result history. Both receive this instance.
    /// </summary>
    private IConnectivityCheckerStrategy GetValidConnectivityCheckerStrategy()
    {
        if (synchronizationClientConnectionStateService.IsConnected())
            return new Internal.SynchronizationClientConnectivityCheckerStrategies
                .OnlineSynchronizationClientConnectivityCheckerStrategy(
                    this,
                    synchronizationRabbitProvider,
                    synchronizationSettingsService,
                    synchronizationInternalClientProvider,
                    synchronizationClientConnectionStateService,
                    synchronizationClientSynchronizationModeSubservice,
                    synchronizationClientDataSendingSubservice,
                    synchronizationPingResultHistory);
        return new Internal.SynchronizationClientConnectivityCheckerStrategies
            .OfflineSynchronizationClientConnectivityCheckerStrategy(
                userSessionManager,
                this,
                synchronizationInternalClientProvider,
                synchronizationClientDataSendingSubservice,
                synchronizationClientConnectionStateService,
                synchronizationSessionSubservice,
                synchronizationSettingsService,
                synchronizationRabbitProvider,
                synchronizationQueueManager,
                offlineConnectivityCheckerStrategyResultHistory,
                synchronizationPingResultHistory
                );
    }

    /// <summary>
    /// Returns the in-memory value from the last save made in this process, not the stored column.
    /// A fresh process gets null until it saves once.
    /// </summary>
    protected override Task<DateTime?> GetLastBrokerConnectionDateToDatabase()
    {
        return Task.FromResult(lastBrokerConnectionDateSavedToDatabase);
    }

    /// <summary>
    /// The provider's connection is deleted first, and only then is the base class's connection
    /// state service told false.
    /// </summary>
    public override async Task DeleteRabbitConnection()
    {
        synchronizationRabbitProvider.DeleteConnection();
        await synchronizationConnectionStateService.UpdateConnectionState(false);
    }
}
