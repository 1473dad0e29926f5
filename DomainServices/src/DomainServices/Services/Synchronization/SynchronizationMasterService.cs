/*
 * Runs the master side of message-broker synchronization: it opens and, when needed, resets the
 * broker connection, registers, edits, removes and validates synchronization clients, and runs a
 * full synchronization reset. Most public methods first check that the node holds the Master role,
 * then hand the work to injected subservices and managers. The stored master state
 * (ResetSynchronization, RealtimeSynchronization, ConnectionNotAvailable) is shared across calls
 * and gates client changes, connectivity checks and whether a reset may start. After client access
 * settings change, a targeted SetMissionAccess event is sent through the to-clients header
 * exchange. The static isFirstRun flag is shared by every instance, so connection setup stays on
 * the full path until one broker reset check succeeds.
 */
namespace DomainServices.Services.Synchronization
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading.Tasks;
    using global::Common;
    using global::Common.Enums;
    using global::Common.Enums.EntityEnums;
    using global::Common.Exceptions;
    using global::Common.Extensions;
    using global::Common.Logging;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.Synchronization;
    using DomainServices.Contracts.Synchronization.DepartmentStations;
    using DomainServices.Contracts.Synchronization.Events;
    using DomainServices.Interfaces.Notifiers;
    using DomainServices.Interfaces.Synchronization;
    using DomainServices.Interfaces.Synchronization.Internal;
    using DomainServices.Interfaces.Synchronization.Internal.Events;
    using DomainServices.Interfaces.Synchronization.Internal.EventConsumerStrategies;
    using DomainServices.Interfaces.Synchronization.Internal.Management;
    using DomainServices.Security.Sessions;
    using DomainServices.Services.Synchronization.Helpers;
    using DomainServices.Settings.AppSettings;
    using Contracts.Administration.SynchronizationClients;
    using Contracts.Administration.SynchronizationConfiguration;

    public class SynchronizationMasterService : BaseSynchronizationService, ISynchronizationMasterService
    {
        /// <summary>
        /// Shared by all instances because it is static. While true, InitializeMasterConnection
        /// never takes its early-return path; it becomes false only when CheckRabbitMqResetFlag
        /// reports that a broker reset is recorded.
        /// </summary>
        private static bool isFirstRun = true;
        private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;
        private readonly ISynchronizationSessionSubservice synchronizationSessionSubservice;
        private readonly ISynchronizationMasterClientsSubservice synchronizationClientManagementSubservice;
        private readonly ISynchronizationMasterMissionsSubservice synchronizationMasterMissionsSubservice;
        private readonly ISynchronizationQueueManager synchronizationQueueManager;
        private readonly ISynchronizationMasterStateManager synchronizationMasterStateManager;
        private readonly ISynchronizationEventsSubservice synchronizationEventsSubservice;
        private readonly ISynchronizationMasterGlobalSubservice synchronizationMasterGlobalSubservice;
        private readonly IEventInternalQueueStorage eventInternalQueueStorage;
        private readonly IEventEmitter eventEmitter;
        private readonly IDistributedSynchronizationManager distributedSynchronizationManager;
        private readonly IUserSessionManager userSessionManager;
        private readonly ISynchronizationMissionManagementService synchronizationMissionManagementService;
        private readonly ISynchronizationClientsClientNotifier synchronizationClientsClientNotifier;
        private readonly ISynchronizationMasterConnectivitySubservice synchronizationMasterConnectivitySubservice;
        private readonly ISynchronizationMasterConnectionSubservice synchronizationMasterConnectionSubservice;
        private readonly ISynchronizationMasterEventConsumerStrategy synchronizationMasterEventConsumerStrategy;
        private readonly ISynchronizationControllingService synchronizationControllingService;
        private readonly IAppSettingsProvider appSettings;
        private readonly ILogger logger;

        /// <summary>
        /// The settings service goes only to the base class, which backs the role checks; every
        /// other dependency is stored for the methods below.
        /// </summary>
        public SynchronizationMasterService(
            ISynchronizationRabbitProvider synchronizationRabbitProvider,
            ISynchronizationSettingsService synchronizationSettingsService,
            ISynchronizationSessionSubservice synchronizationSessionSubservice,
            ISynchronizationMasterClientsSubservice synchronizationClientManagementSubservice,
            ISynchronizationMasterMissionsSubservice synchronizationMasterMissionsSubservice,
            ISynchronizationQueueManager synchronizationQueueManager,
            ISynchronizationMasterStateManager synchronizationMasterStateManager,
            ISynchronizationEventsSubservice synchronizationEventsSubservice,
            ISynchronizationMasterGlobalSubservice synchronizationMasterGlobalSubservice,
            IEventInternalQueueStorage eventInternalQueueStorage,
            IEventEmitter eventEmitter,
            IDistributedSynchronizationManager distributedSynchronizationManager,
            IUserSessionManager userSessionManager,
            ISynchronizationMissionManagementService synchronizationMissionManagementService,
            ISynchronizationClientsClientNotifier synchronizationClientsClientNotifier,
            ISynchronizationMasterConnectivitySubservice synchronizationMasterConnectivitySubservice,
            ISynchronizationMasterConnectionSubservice synchronizationMasterConnectionSubservice,
            ISynchronizationMasterEventConsumerStrategy synchronizationMasterEventConsumerStrategy,
            ISynchronizationControllingService synchronizationControllingService,
            IAppSettingsProvider appSettings,
            ILogger logger)
            : base(synchronizationSettingsService)
        {
            this.synchronizationRabbitProvider = synchronizationRabbitProvider;
            this.synchronizationSessionSubservice = synchronizationSessionSubservice;
            this.synchronizationClientManagementSubservice = synchronizationClientManagementSubservice;
            this.synchronizationMasterMissionsSubservice = synchronizationMasterMissionsSubservice;
            this.synchronizationQueueManager = synchronizationQueueManager;
            this.synchronizationMasterStateManager = synchronizationMasterStateManager;
            this.synchronizationEventsSubservice = synchronizationEventsSubservice;
            this.synchronizationMasterGlobalSubservice = synchronizationMasterGlobalSubservice;
            this.eventInternalQueueStorage = eventInternalQueueStorage;
            this.eventEmitter = eventEmitter;
            this.distributedSynchronizationManager = distributedSynchronizationManager;
            this.userSessionManager = userSessionManager;
            this.synchronizationMissionManagementService = synchronizationMissionManagementService;
            this.synchronizationClientsClientNotifier = synchronizationClientsClientNotifier;
            this.synchronizationMasterConnectivitySubservice = synchronizationMasterConnectivitySubservice;
            this.synchronizationMasterConnectionSubservice = synchronizationMasterConnectionSubservice;
            this.synchronizationMasterEventConsumerStrategy = synchronizationMasterEventConsumerStrategy;
            this.synchronizationControllingService = synchronizationControllingService;
            this.appSettings = appSettings;
            this.logger = logger;
        }

        /// <inheritdoc/>
        public IEventTransactionScope BeginEventTransaction()
        {
            // The scope comes straight from the events subservice; this class adds no state to it.
            return this.synchronizationEventsSubservice.BeginTransaction();
        }

        /// <inheritdoc/>
        public async Task InitializeMasterConnection(bool forceReset = false)
        {
            // isStandalone and isPrimary never both hold: isPrimary needs a distributed setup, and
            // the primary-node query runs only when the setup is distributed.
            var isStandalone = !this.distributedSynchronizationManager.IsDistributed;
            var isPrimary = this.distributedSynchronizationManager.IsDistributed && await this.distributedSynchronizationManager.IsPrimaryNode();

            // The early-return path needs all four: an open connection, no pending reset on the
            // provider, no forced reset, and isFirstRun already cleared. It only re-enables
            // consumers. A distributed node that is not primary gets no consumers re-enabled here
            // and returns.
            if (this.synchronizationRabbitProvider.IsRabbitConnectionAvailable() && !this.synchronizationRabbitProvider.ShouldConnectionResetted() && !forceReset && !isFirstRun)
            {
                if (isPrimary)
                {
                    await this.synchronizationClientManagementSubservice.EnableHeartbeatConsuming();
                }
                else if (isStandalone)
                {
                    // A standalone master consumes offline, session and document-archive traffic
                    // itself. A primary node in a distributed setup re-enables only heartbeat
                    // consuming.
                    await this.synchronizationClientManagementSubservice.EnableOfflineConsuming();
                    await this.synchronizationClientManagementSubservice.EnableSessionConsuming();
                    await this.synchronizationClientManagementSubservice.EnableDocumentArchiveConsuming();
                }

                return;
            }

            try
            {
                // Setting the flag here means the broker-data block below runs on every full
                // initialization, not only when forceReset is passed.
                isFirstRun = true;
                // The provider is marked not ready for the whole setup and is marked ready again
                // only after broker data is initialized. If any step throws, the exception reaches
                // the caller and the provider stays not ready.
                this.synchronizationRabbitProvider.SetIsRabbitConnectionReadyToUse(false);

                this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);

                // The master consumer strategy is set on the queue manager before the connection
                // is opened, so consumers created during setup use it.
                this.synchronizationQueueManager.SetConsumerStrategy(this.synchronizationMasterEventConsumerStrategy);

                await this.synchronizationRabbitProvider.InitializeConnection(true);

                if (isFirstRun || forceReset)
                {
                    // A true result clears isFirstRun, so a later call with an open, non-reset
                    // connection can take the early-return path. A false result keeps every later
                    // call on the full path.
                    var rabbitReset = await CheckRabbitMqResetFlag();

                    if (rabbitReset)
                        isFirstRun = false;

                    await this.synchronizationMasterConnectionSubservice.InitializeBrokerData();
                    await this.synchronizationMasterConnectionSubservice.InitializeDistributedBrokerData();
                }

                this.synchronizationRabbitProvider.SetIsRabbitConnectionReadyToUse(true);
                // Runs only after the provider has been marked ready.
                await this.userSessionManager.PublishNewUserSessionEvent("Master");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when a broker reset is already recorded in app settings, or when one runs
        /// now and succeeds. Any exception is logged and gives false.
        /// </summary>
        private async Task<bool> CheckRabbitMqResetFlag()
        {
            try
            {
                var rabbitResetExecuted = await this.appSettings.GetValueAsync<string>(x => x.RabbitMqResetAppSettings);

                if (rabbitResetExecuted != "false")
                {
                    return true;
                }

                var applicationVersion = Assembly.GetExecutingAssembly().GetName().Version;
                // The result is logged with the running assembly version whether the reset
                // succeeds or not.
                var resetResult = await this.ResetRabbitMQSynchronization();
                this.logger.Info($"CX Master (with v{applicationVersion}) just attempted RabbitMQ reset due to application update flag. Success: {resetResult}");

                if (resetResult)
                {
                    // Storing the version replaces "false", so the reset does not run again on
                    // later starts. A missing assembly version is stored as "unknown", which also
                    // counts as done.
                    var versionString = applicationVersion?.ToString() ?? "unknown";
                    await this.appSettings.SetValueAsync(x => x.RabbitMqResetAppSettings, versionString);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Errors from reading or writing the setting or from the reset are logged and not
                // rethrown. The method then returns false, so isFirstRun stays true.
                this.logger.Error(ex, $"Error during RabbitMQ reset attempt on CX Master.");
            }

            return false;
        }

        /// <inheritdoc/>
        public async Task<bool> ResetRabbitMQSynchronization()
        {
            // The provider is marked not ready and the method waits 3000 ms before reconnecting or
            // deleting anything. This method never marks the provider ready again;
            // InitializeMasterConnection does that after broker data is rebuilt.
            this.synchronizationRabbitProvider.SetIsRabbitConnectionReadyToUse(false);
            await Task.Delay(3000);

            if (!this.synchronizationRabbitProvider.IsRabbitConnectionAvailable())
                await this.synchronizationRabbitProvider.InitializeConnection();

            // The name list comes from the clients registered right now, so queues and exchanges
            // of clients deleted earlier are not included.
            var queuesAndExchanges = await this.GetOldQueueAndExchangesNames();
            var offlienSuffix = "_offline";
            var personalSuffix = "_personal";

            var failures = new List<string>(); // Track failed deletes

            foreach (var name in queuesAndExchanges)
            {
                // The connection is checked before each name, so if it drops partway through the
                // loop it is reopened before the next delete.
                if (!this.synchronizationRabbitProvider.IsRabbitConnectionAvailable())
                    await this.synchronizationRabbitProvider.InitializeConnection();

                try
                {
                    // Names ending in _offline or _personal get no queue delete, but the exchange
                    // delete is still tried for them. Example: for client "A", "A_offline" gets
                    // only DeleteExchange, while "A_session" gets DeleteQueueNoWait and then
                    // DeleteExchange.
                    if (!(name.EndsWith(offlienSuffix) || name.EndsWith(personalSuffix)))
                        await this.synchronizationQueueManager.DeleteQueueNoWait(name);

                    await this.synchronizationQueueManager.DeleteExchange(name);
                }
                catch (Exception)
                {
                    // When the queue delete throws, the exchange delete for that name is skipped.
                    // The name is recorded and the loop moves on to the next name.
                    failures.Add(name);
                }
            }

            // True only when no name failed. An empty name list also gives true.
            return failures.Count <= 0;
        }

        /// <summary>
        /// Builds the list of broker names to delete: global exchanges, names formed from literal
        /// suffixes on each client name, and names from SynchronizationNamingHelper. The list can
        /// hold the same name more than once. The API-resource-update exchange is added twice, and
        /// the heartbeat exchange and queue names are added once per client. Each copy gets its own
        /// delete attempt.
        /// </summary>
        private async Task<List<string>> GetOldQueueAndExchangesNames()
        {
            var offlienSuffix = "_offline";
            var sessionSuffix = "_session";
            var fileSuffix = "_documents";
            var master_fileSuffix = "_Master_documents";
            var personalSuffix = "_personal";
            var master_sessionSuffix = "_Master_session";
            var master_failedSuffix = "_Master_Nack";
            var personal_failedSuffix = "_personal_Nack";
            var personal_apiResourceUpdateSuffix = "_apiResourceUpdate";

            var result = new List<string>();

            // Global exchanges (not per-client)
            result.Add(SynchronizationNamingHelper.GetSessionExchangeName());
            result.Add(SynchronizationNamingHelper.GetGlobalExchangeName());
            result.Add(SynchronizationNamingHelper.GetApiResourceUpdateExchangeName());

            var clients = await this.GetSynchronizationClientsDataForGrid();
            foreach (var c in clients)
            {
                // Example for a client named "B": "B_personal_Nack", "B_Master_session",
                // "B_Master_Nack", "B_personal", "B_offline", "B_session", "B_apiResourceUpdate",
                // "B_documents" and "B_Master_documents".
                var clientName = c.Name;

                // Named (well-known) client-specific exchanges and queues
                result.Add(clientName + personal_failedSuffix);
                result.Add(clientName + master_sessionSuffix);
                result.Add(clientName + master_failedSuffix);
                result.Add(clientName + personalSuffix);
                result.Add(clientName + offlienSuffix);
                result.Add(clientName + sessionSuffix);
                result.Add(clientName + personal_apiResourceUpdateSuffix);
                result.Add(clientName + fileSuffix);
                result.Add(clientName + master_fileSuffix);
            }

            // Session header exchanges (to/from clients)
            result.Add(SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName());
            result.Add(SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName());

            // ApiResource exchange
            result.Add(SynchronizationNamingHelper.GetApiResourceUpdateExchangeName());

            // Generic header exchanges (master-to-client, client-to-master, documents, nack)
            result.Add(SynchronizationNamingHelper.GetToClientsHeaderExchangeName());
            result.Add(SynchronizationNamingHelper.GetToMasterHeaderExchangeName());
            result.Add(SynchronizationNamingHelper.GetDocsToClientsHeaderExchangeName());
            result.Add(SynchronizationNamingHelper.GetDocsToMasterHeaderExchangeName());
            result.Add(SynchronizationNamingHelper.GetMasterNackHeaderExchangeName());
            result.Add(SynchronizationNamingHelper.GetClientsNackHeaderExchangeName());

            // Per-client queues / Nack queues / filedocumentsqueue variations
            // Use the naming helper to compute exact queue names (in case they differ)
            foreach (var c in clients)
            {
                // This second pass over the same clients adds the helper-computed names. These may
                // equal names already built from the literal suffixes.
                var clientName = c.Name;

                // Client-specific queues
                result.Add(SynchronizationNamingHelper.GetPersonalQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetOfflineQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetPersonalSessionQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetPersonalApiResourceUpdateQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetPersonalFilePublishQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(clientName));

                // heartbeat / system consumer queues
                result.Add(SynchronizationNamingHelper.GetSystemHeartbeatExchangeName());
                result.Add(SynchronizationNamingHelper.GetSystemHeartbeatQueueName());

                // Nack/personal failed queues
                result.Add(SynchronizationNamingHelper.GetPersonalFailedMessageQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(clientName));
                result.Add(SynchronizationNamingHelper.GetPersonalMasterFailedMessageQueueName(clientName));
            }

            return result;
        }



        /// <summary>
        /// Inactive clients are skipped. For an active one, the SetMissionAccess event is sent
        /// first, then each newly allowed mission is synchronized for that client one at a time,
        /// and finally the client-list notifier is marked as changed.
        /// </summary>
        private async Task ApplySynchronizationClientRegisterChangesResult(
            SynchronizationClientDataContract client,
            SynchronizationClientChangesResult clientChangesResult)
        {
            if (!client.IsActive)
            {
                return;
            }

            await this.PublishSynchronizationSetAvailableDepartmentStationsForClientEvent(client);

            foreach (var missionId in clientChangesResult.MissionsToEnableSynchronization)
            {
                await this.synchronizationMasterMissionsSubservice.SynchronizeMissionForClient(clientChangesResult.ClientName, missionId);
            }

            this.synchronizationClientsClientNotifier.MarkChange();
        }

        /// <inheritdoc/>
        public async Task<AddOperationResultContract> RegisterClient(SynchronizationClientDataContract synchronizationClientDataContract)
        {
            // Checks run in this order: null argument, Master role, duplicate name, then
            // connection state. A name that is already registered is therefore reported even when
            // the broker connection is down.
            if (synchronizationClientDataContract == null)
            {
                throw new ArgumentNullException(nameof(synchronizationClientDataContract));
            }

            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);
            var client = await this.synchronizationClientManagementSubservice.GetClient(synchronizationClientDataContract.Name);

            if (client != null)
            {
                // The Guid in every result from this method is Guid.Empty, even on success.
                return new (Guid.Empty, false, "SynchronizationClients_ClientExist");
            }

            var state = await this.synchronizationMasterStateManager.GetMasterSynchronizationState();

            if (state == SynchronizationMasterStateEnum.ConnectionNotAvailable)
            {
                return new (Guid.Empty, false, "SynchronizationClients_ConnectionNotAvailable");
            }

            // The client is stored before its access event is sent. If the send throws, the
            // exception reaches the caller and the registration stays in place.
            await this.synchronizationClientManagementSubservice.RegisterClient(synchronizationClientDataContract);

            await this.PublishSynchronizationSetAvailableDepartmentStationsForClientEvent(synchronizationClientDataContract);
            return new (Guid.Empty, true, string.Empty);
        }

        private async Task ApplySynchronizationClientUpdateChangesResult(
            SynchronizationClientDataContract client,
            SynchronizationClientChangesResult clientChangesResult)
        {
            if (!client.IsActive)
                return;

            var clientVersion = string.IsNullOrEmpty(client.VersionNumber) ?  new Version(0, 0, 0, 0) : new Version(client.VersionNumber);

            await this.PublishSynchronizationSetAvailableDepartmentStationsForClientEvent(client);

            foreach (var missionId in clientChangesResult.MissionsToEnableSynchronization)
            {
                await this.synchronizationMasterMissionsSubservice.SynchronizeMissionForClient(clientChangesResult.ClientName, missionId);
            }

            foreach (var missionId in clientChangesResult.MissionsToDisableSynchronization)
            {
                // Missions are disabled one at a time, and each call completes before the next
                // starts.
                await this.synchronizationMissionManagementService.DisableMissionSynchronizationForClient(clientChangesResult.ClientName, missionId);
            }

            if (client.UseDepartmentMissionAccess)
            {
                await this.userSessionManager.LogoutAllUsersExceptSpecificDepartments(client.Name, client.AllowedDepartments, "SynchronizationClient_ClientLostAccessToDepartment");
            }

            this.synchronizationClientsClientNotifier.MarkChange();
        }

        /// <inheritdoc/>
        public async Task<OperationResultContract> EditClient(Guid clientId, SynchronizationClientDataContract client)
        {
            // The edit is saved, its access event is sent and users may be logged out before the
            // client version is checked.
            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);

            var state = await this.synchronizationMasterStateManager.GetMasterSynchronizationState();

            if (state == SynchronizationMasterStateEnum.ConnectionNotAvailable)
            {
                return new (false, "SynchronizationClients_ConnectionNotAvailable");
            }

            await this.synchronizationClientManagementSubservice.EditClient(clientId, client);

            await this.PublishSynchronizationSetAvailableDepartmentStationsForClientEvent(client);

            if (client.UseDepartmentMissionAccess)
            {
                // Applies only when department access is on. It logs out users of this client
                // whose departments are not in AllowedDepartments, using the given message key.
                await this.userSessionManager.LogoutAllUsersExceptSpecificDepartments(client.Name, client.AllowedDepartments, "SynchronizationClient_ClientLostAccessToDepartment");
            }

            // An empty version counts as 0.0.0.0. A version below ApplicationHelper.MinSyncVersion
            // or above ApplicationHelper.VersionNumber returns VersionNumberError, but the edit,
            // event and logouts above have already taken effect.
            var clientVersion = string.IsNullOrEmpty(client.VersionNumber) ?  new Version(0, 0, 0, 0) : new Version(client.VersionNumber);
            if (clientVersion < ApplicationHelper.MinSyncVersion || clientVersion > ApplicationHelper.VersionNumber)
                return new(false, "SynchronizationClients_VersionNumberError");

            return new (true, "");
        }

        /// <inheritdoc/>
        public async Task<SessionSynchronizationContract> SynchronizeSessionFromClient(SessionSynchronizationContract sessionSynchronizationContract)
        {
            if (sessionSynchronizationContract == null)
            {
                throw new ArgumentNullException(nameof(sessionSynchronizationContract));
            }

            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);

            // The response from the session subservice is returned unchanged.
            var response = await this.synchronizationSessionSubservice.UpdateSessionMaster(sessionSynchronizationContract);

            return response;
        }

        /// <inheritdoc/>
        public async Task UpdateClientSynchronizationState(SynchronizationClientStateContract synchronizationClientStateContract)
        {
            if (synchronizationClientStateContract == null)
            {
                throw new ArgumentNullException(nameof(synchronizationClientStateContract));
            }

            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);
            var client = await this.synchronizationClientManagementSubservice.GetClient(synchronizationClientStateContract.Name);

            // A state update from an unknown or deactivated client is refused with
            // ForbiddenOperationException, before any mission state changes.
            if (client == null || !client.IsActive)
            {
                throw new ForbiddenOperationException();
            }

            await this.synchronizationMasterMissionsSubservice.UpdateMissionClientState(synchronizationClientStateContract);

            // The last-activity time is written in UTC and only after the mission state update
            // succeeds.
            await this.synchronizationClientManagementSubservice.UpdateClientLastActivityDate(synchronizationClientStateContract.Name, DateTime.UtcNow);

            this.synchronizationClientsClientNotifier.MarkChange();
        }

        /// <inheritdoc/>
        public async Task<OperationResultContract> RemoveClients(ListIdsContract ids)
        {
            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);

            // Deletion is refused while the broker connection is unavailable, and this check comes
            // before any per-client lookups.
            var state = (await this.synchronizationMasterStateManager.GetMasterSynchronizationState());

            if (state == SynchronizationMasterStateEnum.ConnectionNotAvailable)
            {
                return new (false, "SynchronizationClients_ConnectionNotAvailable");
            }

            // One client that counts as active makes the whole request fail, and none of the
            // listed clients are deleted.
            var allClientsDeactivated = await this.AreAllClientsDeactivated(ids);

            if (!allClientsDeactivated)
            {
                return new (false, "SynchronizationClients_CannotDeleteActiveClient");
            }

            return await this.synchronizationClientManagementSubservice.DeleteClients(ids);
        }

        private async Task<bool> AreAllClientsDeactivated(ListIdsContract ids)
        {
            Version v = new (0, 0, 0, 0);
            foreach (var item in ids.Ids)
            {
                Version clientVersion = await this.synchronizationClientManagementSubservice.GetClientVersion(item);
                bool isClientActive = await this.synchronizationClientManagementSubservice.IsClientActive(item);
                if (isClientActive && (clientVersion != v))
                    return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public async Task EnableSynchronization(bool shouldRunCreators)
        {
            await this.RunForSpecifiedRole(SynchronizationRoleEnum.Master, async () =>
            {
                // The internal queue for the global exchange is created whether or not
                // shouldRunCreators is set.
                await this.eventInternalQueueStorage.CreateInternalQueue(SynchronizationNamingHelper.GetGlobalExchangeName());

                if (shouldRunCreators)
                {
                    // Those creators cant be run during synchronization reset, because currently in this scope
                    // db is locked internally, and only after we can re-init the subscription for mission changes
                    // in rabbitmq
                }
                else
                {
                    // The master moves to realtime only when shouldRunCreators is false. When it
                    // is true, the stored state is not changed here.
                    await this.synchronizationMasterStateManager.UpdateMasterSynchronizationState(SynchronizationMasterStateEnum.RealtimeSynchronization);
                }
            });
        }

        /// <inheritdoc/>
        public async Task<SynchronizationMasterStateContract> GetSynchronizationMasterState()
        {
            var result = await this.synchronizationMasterStateManager.GetMasterSynchronizationState();
            return new (result);
        }

        private async Task PublishSynchronizationSetAvailableDepartmentStationsForClientEvent(SynchronizationClientDataContract synchronizationClientDataContract)
        {
            // The site id goes into both the contract and the event, and the event is sent to the
            // to-clients header exchange.
            var siteId = await this.userSessionManager.GetCurrentSiteIdAuthorized();
            var exchange = SynchronizationNamingHelper.GetToClientsHeaderExchangeName();

            SynchronizationSetClientMissionAccessContract contract =
                new (
                    synchronizationClientDataContract.Name,
                    synchronizationClientDataContract.UseDepartmentMissionAccess,
                    synchronizationClientDataContract.AllowedDepartments,
                    synchronizationClientDataContract.AllowElsMissionSynchronization || synchronizationClientDataContract.FullSynchronization,
                    siteId,
                    synchronizationClientDataContract.isAlwaysOffline,
                    synchronizationClientDataContract.OnlyActiveMissionSynchronization,
                    synchronizationClientDataContract.FullSynchronization);

            var synchronizationEvent = new BaseSynchronizationEvent(SynchronizationEventType.Synchronization_SetMissionAccess, SynchronizationEventCategory.Synchronization, contract, Guid.NewGuid(), siteId);

            // The only header is the client name, so the event is addressed to that one client
            // through the header exchange.
            synchronizationEvent.Headers = new List<string>() { synchronizationClientDataContract.Name };

            await this.eventEmitter.EmitEvent(synchronizationEvent, exchange, true, false, false, synchronizationEvent.Headers);
        }

        /// <inheritdoc/>
        public async Task<List<SynchronizationClientGridContract>> GetSynchronizationClientsDataForGrid()
        {
            return await this.synchronizationClientManagementSubservice.GetRegisteredClientsForGrid();
        }

        /// <inheritdoc/>
        public async Task<List<SynchronizationClientGridMissionContract>> GetSynchronizationClientsMissionsDataForGrid(Guid clientId)
        {
            return await this.synchronizationMasterMissionsSubservice.GetSynchronizationClientsMissionsDataForGrid(clientId);
        }

        /// <inheritdoc />
        public async Task HandleSynchronizationPing(string clientName)
        {
            // Null and empty names both throw ArgumentNullException.
            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentNullException(nameof(clientName));
            }

            var masterState = await this.synchronizationMasterStateManager.GetMasterSynchronizationState();
            var client = await this.synchronizationClientManagementSubservice.GetClient(clientName);

            // A registered, active client passes with no further effect. An unknown or inactive
            // one gets ForbiddenOperationException.
            if (client == null || !client.IsActive)
            {
                throw new ForbiddenOperationException();
            }
        }

        /// <inheritdoc/>
        public async Task CheckForConnectivity()
        {
            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);
            var synchronizationState = await this.synchronizationMasterStateManager.GetMasterSynchronizationState();

            // No connectivity check runs while a reset is in progress.
            if (synchronizationState != SynchronizationMasterStateEnum.ResetSynchronization)
            {
                await this.synchronizationMasterConnectivitySubservice.CheckForConnectivity();
            }
        }

        /// <inheritdoc />
        public async Task<bool> CheckIfClientIsRegistered(string clientName)
        {
            // The role check runs before the argument check, so a non-master node fails on the
            // role even when the name is empty.
            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);

            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentNullException(nameof(clientName));
            }

            return await this.synchronizationClientManagementSubservice.GetClient(clientName) != null;
        }

        /// <inheritdoc />
        public async Task DeleteRabbitConnection()
        {
            await this.RunForSpecifiedRole(SynchronizationRoleEnum.Master, async () =>
            {
                // Runs only on a node in the Master role.
                await this.synchronizationMasterConnectivitySubservice.DeleteRabbitConnection();
            });
        }

        /// <inheritdoc />
        public Task<bool> SyncNonAckEvents(string name)
        {
            // Returns a completed true for any name and does no other work.
            return Task.FromResult(true);
        }

        public async Task<ResetMasterSynchronizationResultContract> RunResetSynchronizationIfNotStarted()
        {
            // The state is read once and that value decides both whether a reset starts and the
            // result. Example: if a reset is already running, the result is Success false and
            // IsResetInProgress true, and nothing else happens.
            var isResetInProgress = await this.synchronizationMasterStateManager.GetMasterSynchronizationState() == SynchronizationMasterStateEnum.ResetSynchronization;

            if (!isResetInProgress)
            {
                // The whole reset is awaited, so the result is returned only after it ends. An
                // exception from the reset reaches the caller instead of a result.
                await this.HandleRestartMasterSynchronization();
            }

            return new ()
            {
                Success = !isResetInProgress,
                IsResetInProgress = isResetInProgress
            };
        }

        /// <inheritdoc />
        public async Task<bool> ClearSynchronizationQueues()
        {
            // Clients are handled in the order the subservice returns them, and an empty list
            // gives true.
            var clients = await this.synchronizationClientManagementSubservice.GetRegisteredClients();

            foreach (var client in clients)
            {
                try
                {
                    await this.synchronizationClientManagementSubservice.DeleteClientQueues(client.Name);
                }
                catch (Exception)
                {
                    // The first failure stops the loop and gives false. Queues already deleted for
                    // earlier clients stay deleted, and later clients are not tried.
                    return false;
                }
            }

            return true;
        }

        /// <inheritdoc />
        public async Task<bool> EmitResetClientDataBaseEvent(Guid clientId)
        {
            // Returns true once the subservice finishes. An exception from it reaches the caller
            // instead.
            await this.synchronizationClientManagementSubservice.EmitResetClientDataBaseEvent(clientId);
            return true;
        }

        /// <summary>
        /// Runs a full reset: it logs out other users, creates the global internal queue and stores
        /// the ResetSynchronization state, which makes RunResetSynchronizationIfNotStarted and
        /// CheckForConnectivity hold off. It then stops the hosted services, deletes all clients
        /// and regenerates global and active-mission data. The finally block restores the realtime
        /// state and restarts the services even when a step throws.
        /// </summary>
        private async Task HandleRestartMasterSynchronization()
        {
            this.CheckIfIsInSpecifiedRole(SynchronizationRoleEnum.Master);

            var st = new StopwatchPerformanceLoggerExtension("HandleRestartMasterSynchronization");

            // The handler is attached before the first AddEntry, so every timing entry goes to the
            // info log.
            st.OnAddEntry += (sender, entry) =>
            {
                this.logger.Info(entry);
            };

            // If the logout throws, the method stops before the reset state is stored.
            await this.userSessionManager.LogoutAllUsersExceptCurrentUser();

            st.AddEntry("after LogoutAllUsersExceptCurrentUser");

            await this.eventInternalQueueStorage.CreateInternalQueue(SynchronizationNamingHelper.GetGlobalExchangeName());
            await this.synchronizationMasterStateManager.UpdateMasterSynchronizationState(SynchronizationMasterStateEnum.ResetSynchronization);

            st.AddEntry("after UpdateMasterSynchronizationState to ResetSynchronization");

            try
            {
                await this.synchronizationControllingService.StopSynchronizationHostedServicesAsync();

                st.AddEntry("after StopSynchronizationHostedServicesAsync");

                // Clients are deleted only after the hosted services have stopped.
                await this.synchronizationClientManagementSubservice.DeleteAllClients();

                st.AddEntry("after DeleteAllClients");

                await this.synchronizationMasterGlobalSubservice.GenerateGlobalData();

                st.AddEntry("after GenerateGlobalData");

                await this.synchronizationMasterMissionsSubservice.GenerateActiveMissionsData();

                st.AddEntry("after GenerateActiveMissionsData");
            }
            finally
            {
                // NORMAL is stored before hosted services restart so they start in the normal state;
                // this runs also when an earlier step throws, so a failed reset can be run again.
                await this.synchronizationMasterStateManager.UpdateMasterSynchronizationState(SynchronizationMasterStateEnum.RealtimeSynchronization);

                st.AddEntry("after UpdateMasterSynchronizationState to RealtimeSynchronization");

                await this.synchronizationControllingService.StartSynchronizationHostedServicesAsync();

                st.AddEntry("after StartSynchronizationHostedServicesAsync");
            }

            st.AddEntry("before finish");

            // Finish is reached only when no step threw. After a failure the finally block still
            // runs, but no finish entry is made.
            st.Finish();
        }
    }
}
