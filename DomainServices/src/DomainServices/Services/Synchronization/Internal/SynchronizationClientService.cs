/*
 * Runs the client side of synchronization: bringing up the Rabbit connection and queue
 * subscriptions, switching between Connected and ManualSynchronization modes, and passing
 * progress, connectivity and connection deletion work to subservices. InitializeClientConnection
 * is the main path. On a live connection it only re-subscribes; otherwise it checks the role,
 * initializes client state, reconnects, installs the client consumer strategy, subscribes, marks
 * the connection ready and publishes a new user session event. Queue names come from the client
 * name in the synchronization settings, read afresh for each name. The mode-changing methods check
 * for the Client role directly, while progress, connectivity and deletion go through the base
 * class role wrapper.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Logging = Common.Logging.ILogger;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationClientService : BaseSynchronizationService, ISynchronizationClientService
{
    private readonly IUserSessionManager userSessionManager;
    private readonly ISynchronizationRabbitProvider _rabbitProvider;
    private readonly ISynchronizationQueueManager synchronizationQueueClientManager;
    private readonly ISynchronizationConnectivitySubservice synchronizationClientConnectivitySubservice;
    private readonly ISynchronizationClientStateManager synchronizationClientStateManager;
    private readonly ISynchronizationClientNotifierSubservice synchronizationClientNotifierSubservice;
    private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;
    private readonly ISynchronizationClientConnectionStateService synchronizationClientConnectionState;
    private readonly ISynchronizationSessionSubservice synchronizationSessionSubservice;
    private readonly IRepository<SynchronizationClient> synchronizationClientRepository;
    private readonly ISynchronizationClientEventConsumerStrategy synchronizationClientEventConsumerStrategy;
    /// <summary>
    /// Kept here as well as handed to the base constructor; supplies the client name for queue
    /// names and for the session event.
    /// </summary>
    private readonly ISynchronizationSettingsService _synchronizationSettingsService;

    public SynchronizationClientService(IUserSessionManager userSessionManager, ISynchronizationRabbitProvider rabbitProvider, Logging logger, ISynchronizationQueueManager synchronizationQueueClientManager, ISynchronizationSettingsService synchronizationSettingsService, ISynchronizationConnectivitySubservice synchronizationClientConnectivitySubservice, ISynchronizationClientStateManager synchronizationClientStateManager, ISynchronizationClientNotifierSubservice synchronizationClientNotifierSubservice, ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice, ISynchronizationClientConnectionStateService synchronizationClientConnectionState, ISynchronizationSessionSubservice synchronizationSessionSubservice, IRepository<SynchronizationClient> synchronizationClientRepository, IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider, ISynchronizationClientEventConsumerStrategy synchronizationClientEventConsumerStrategy) : base(synchronizationSettingsService)
    {
        this.userSessionManager = userSessionManager;
        this._rabbitProvider = rabbitProvider;
        this.synchronizationQueueClientManager = synchronizationQueueClientManager;
        this.synchronizationClientConnectivitySubservice = synchronizationClientConnectivitySubservice;
        this.synchronizationClientStateManager = synchronizationClientStateManager;
        this.synchronizationClientNotifierSubservice = synchronizationClientNotifierSubservice;
        this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
        this.synchronizationClientConnectionState = synchronizationClientConnectionState;
        this.synchronizationSessionSubservice = synchronizationSessionSubservice;
        this.synchronizationClientRepository = synchronizationClientRepository;
        this.synchronizationClientEventConsumerStrategy = synchronizationClientEventConsumerStrategy;
        this._synchronizationSettingsService = synchronizationSettingsService;
    }

    public async Task InitializeClientConnection()
    {
        // While the provider reports a connection attempt in progress, the call does nothing at
        // all, so it does not start a second initialization on top of the running one.
        if (this._rabbitProvider.IsRabbitConnecting())
            return;

        // Fast path: a usable connection with no reset requested is only re-subscribed. Client
        // state, the connection and the ready flag stay as they are, and neither the role check
        // nor the session event happens here.
        if (_rabbitProvider.IsRabbitConnectionAvailable() && !this._rabbitProvider.ShouldConnectionResetted())
        {
            // Null and empty names are filtered out and duplicates removed, so each distinct queue
            // name is subscribed once.
            var queues = (await (this.GetQueuesToSubscribe())).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList();
            foreach (var queue in queues)
            {
                await synchronizationQueueClientManager.SubscribeQueue(queue);
            }

            return;
        }

        // The ready flag is cleared before anything is rebuilt and set again only after all
        // subscriptions; if any step in between throws, it stays false.
        _rabbitProvider.SetIsRabbitConnectionReadyToUse(false);

        // The role check from the base class runs before client state or the connection is
        // touched.
        CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Client);
        await synchronizationClientStateManager.InitializeClient();

        await _rabbitProvider.InitializeConnection(true);

        // The client consumer strategy is set before the subscriptions below are made, so it is
        // already in place when they are created.
        this.synchronizationQueueClientManager.SetConsumerStrategy(synchronizationClientEventConsumerStrategy);

        var queuesToSubscribe = (await (this.GetQueuesToSubscribe())).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList();
        foreach (var queue in queuesToSubscribe)
        {
            await synchronizationQueueClientManager.SubscribeQueue(queue);
        }

        var clientSettings = _synchronizationSettingsService.GetSynchronizationClientInfo();

        // Ready is set only now, after subscribing, and the new session event is published
        // afterwards under this client's name.
        _rabbitProvider.SetIsRabbitConnectionReadyToUse(true);
        await userSessionManager.PublishNewUserSessionEvent(clientSettings.ClientName);
    }

    /// <summary>
    /// Connectivity checks run through the base class role wrapper for the Client role, and the
    /// connectivity subservice carries them out.
    /// </summary>
    public async Task CheckForMasterConnectivity()
    {
        await this.RunForSpecifiedRole(
            SynchronizationRoleEnum.Client,
            async () => { await synchronizationClientConnectivitySubservice.CheckForConnectivity(); });
    }

    /// <summary>
    /// Always lists the personal, session and API resource update queues. The file publish queue is
    /// added only when the first stored SynchronizationClient row exists and its state is
    /// NotDatabaseClient; with no row, the file queue is left out.
    /// </summary>
    private async Task<List<string>> GetQueuesToSubscribe()
    {
        var queuesToSubsribe = new List<string>();
        queuesToSubsribe.Add(GetPersonalQueueName());
        queuesToSubsribe.Add(GetSessionPersonalQueueName());
        queuesToSubsribe.Add(GetPersonalApiResourceUpdateQueueName());

        var client = this.synchronizationClientRepository.GetFirstOrDefault();
        if (client != null && client.ClientState == Enums.ClientDataBaseState.NotDatabaseClient)
            queuesToSubsribe.Add(GetFilePersonalQueueName());

        return queuesToSubsribe.Distinct().ToList();
    }

    /// <summary>
    /// Each name helper reads the client info from settings again and builds its queue name from
    /// ClientName alone.
    /// </summary>
    private string GetFilePersonalQueueName()
    {
        var clientSettings = this._synchronizationSettingsService.GetSynchronizationClientInfo();

        return SynchronizationNamingHelper.GetPersonalFilePublishQueueName(clientSettings.ClientName);
    }

    private string GetPersonalQueueName()
    {
        var clientSettings = this._synchronizationSettingsService.GetSynchronizationClientInfo();

        return SynchronizationNamingHelper.GetPersonalQueueName(clientSettings.ClientName);
    }

    private string GetSessionPersonalQueueName()
    {
        var clientSettings = this._synchronizationSettingsService.GetSynchronizationClientInfo();

        return SynchronizationNamingHelper.GetPersonalSessionQueueName(clientSettings.ClientName);
    }

    private string GetPersonalApiResourceUpdateQueueName()
    {
        var clientSettings = this._synchronizationSettingsService.GetSynchronizationClientInfo();

        return SynchronizationNamingHelper.GetPersonalApiResourceUpdateQueueName(clientSettings.ClientName);
    }

    /// <summary>
    /// Delegates through the base class role wrapper for the Client role to the notifier
    /// subservice, which decides whether a report is sent.
    /// </summary>
    public async Task UpdateSynchronizationProgress()
    {
        await this.RunForSpecifiedRole(
            SynchronizationRoleEnum.Client,
            (async () => { await synchronizationClientNotifierSubservice.UpdateSynchronizationProgress(); }));
    }

    /// <summary>
    /// One-way switch: only Connected moves to ManualSynchronization, with the client session
    /// updated first; in any other mode the call changes nothing.
    /// </summary>
    public async Task ChangeSynchronizationClientMode()
    {
        CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Client);

        SynchronizationClientModeEnum currentMode = this.synchronizationClientSynchronizationModeSubservice.GetSynchronizationClientMode();
        if (currentMode == SynchronizationClientModeEnum.Connected)
        {
            await this.synchronizationSessionSubservice.UpdateClientSession();
            await this.synchronizationClientSynchronizationModeSubservice.SetSynchronizationMode(SynchronizationClientModeEnum.ManualSynchronization);
        }
    }

    /// <summary>
    /// Any mode other than ManualSynchronization takes the Connected branch. For example, passing
    /// Connected while in manual mode sets the mode to Connected and then updates the connection
    /// state with false. Passing ManualSynchronization updates the session before setting the mode,
    /// even if the mode is already manual.
    /// </summary>
    public async Task SetSynchronizationClientMode(SynchronizationClientModeEnum mode)
    {
        CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Client);

        SynchronizationClientModeEnum currentMode = this.synchronizationClientSynchronizationModeSubservice.GetSynchronizationClientMode();
        if (mode == SynchronizationClientModeEnum.ManualSynchronization)
        {
            await this.synchronizationSessionSubservice.UpdateClientSession();
            await this.synchronizationClientSynchronizationModeSubservice.SetSynchronizationMode(SynchronizationClientModeEnum.ManualSynchronization);
        }
        else
        {
            await this.synchronizationClientSynchronizationModeSubservice.SetSynchronizationMode(SynchronizationClientModeEnum.Connected);
            await this.synchronizationClientConnectionState.UpdateConnectionState(false);
        }
    }

    /// <summary>
    /// Wraps the current mode in a contract, with no role check.
    /// </summary>
    public SynchronizationClientModeContract GetSynchronizationClientMode()
    {
        return new SynchronizationClientModeContract(this.synchronizationClientSynchronizationModeSubservice.GetSynchronizationClientMode());
    }

    /// <summary>
    /// Runs only through the base class role wrapper for the Client role; the connectivity
    /// subservice does the deletion.
    /// </summary>
    public async Task DeleteRabbitConnection()
    {
        await this.RunForSpecifiedRole(
            SynchronizationRoleEnum.Client,
            async () => { await this.synchronizationClientConnectivitySubservice.DeleteRabbitConnection(); });
    }
}
