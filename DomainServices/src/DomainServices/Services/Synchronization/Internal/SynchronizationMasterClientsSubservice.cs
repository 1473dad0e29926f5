/*
 * Manages synchronization clients on the master side: their stored records, through the clients
 * manager, and the per-client message-broker queues, through the queue manager. Every queue and
 * exchange name comes from SynchronizationNamingHelper keyed by the client name, so the create,
 * bind, subscribe and delete paths all reach the same queues for a given name. Registration
 * creates the queues, binds the session queues and subscribes the master session queue before the
 * record is saved. Editing and database reset go through UpdateClientSynchronizationMainQueues,
 * which binds the main queues and turns consuming of the offline and master file queues on or off
 * from the active flag, the version window and the distributed mode. Record-changing operations
 * run inside a transaction scope from the data context provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterClientsSubservice : ISynchronizationMasterClientsSubservice
{
    /// <summary>
    /// Link rows between clients and missions; GetClientsSynchronizedForMission reads them to find
    /// which clients currently synchronize a mission.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IRepository<SynchronizationMasterClientMission> _synchronizationClientMissionRepository;

    /// <summary>
    /// Supplies the transaction scopes that wrap registration, editing and deletion.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    IDataContextProvider<DataEntitiesContext> _dataContextProvider;

    /// <summary>
    /// Store of client records; every read or write of a client's data goes through it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ISynchronizationMasterClientsManager _synchronizationClientsManager;

    /// <summary>
    /// Broker-side operations used by this class: creating, binding, subscribing, counting and
    /// deleting queues.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ISynchronizationQueueManager _synchronizationQueueManager;

    /// <summary>
    /// Supplies the strategy that decides which client names should synchronize a given mission.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ISynchronizationStrategyService _synchronizationStrategyService;

    /// <summary>
    /// Its IsDistributed flag decides whether UpdateClientSynchronizationMainQueues may subscribe
    /// the offline and master file queues.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IDistributedSynchronizationManager _distributedSynchronizationManager;

    /// <summary>
    /// Source of the live synchronization sessions shown in the grid.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IUserSessionManager _userSessionManager;

    /// <summary>
    /// Queried only for the Id and Initials of users that have synchronization sessions.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IRepository<User> _usersRepository;

    public SynchronizationMasterClientsSubservice(IRepository<SynchronizationMasterClientMission> synchronizationClientMissionRepository,
                                                  IDataContextProvider<DataEntitiesContext> dataContextProvider,
                                                  ISynchronizationMasterClientsManager synchronizationClientsManager,
                                                  ISynchronizationQueueManager synchronizationQueueManager,
                                                  ISynchronizationStrategyService synchronizationStrategyService,
                                                  IDistributedSynchronizationManager distributedSynchronizationManager,
                                                  IUserSessionManager userSessionManager,
                                                  IConfiguration configuration,
                                                  IRepository<User> usersRepository)
    {
        _synchronizationClientMissionRepository = synchronizationClientMissionRepository;
        _dataContextProvider                    = dataContextProvider;
        _userSessionManager                     = userSessionManager;
        _synchronizationClientsManager          = synchronizationClientsManager;
        _synchronizationQueueManager            = synchronizationQueueManager;
        _synchronizationStrategyService         = synchronizationStrategyService;
        _distributedSynchronizationManager      = distributedSynchronizationManager;
        _usersRepository                        = usersRepository;
    }

    public async Task<DateTime?> GetClientLastPublishDate(string clientName)
    {
        return await _synchronizationClientsManager.GetLastPublishedEventDate(clientName);
    }

    public async Task<List<SynchronizationClientDataContract>> GetRegisteredClients()
    {
        return await _synchronizationClientsManager.GetRegisteredClients();
    }

    /// <summary>
    /// Rejects a null contract before any transaction scope is opened.
    /// </summary>
    public async Task RegisterClient(SynchronizationClientDataContract synchronizationClientDataContract)
    {
        if (synchronizationClientDataContract == null)
        {
            throw new ArgumentNullException(nameof(synchronizationClientDataContract));
        }

        // The finally block disposes the scope whether or not CommitAsync was reached, so an
        // exception from queue setup or registration leaves the scope uncommitted.
        var transaction = _dataContextProvider.CreateTransactionScope();
        try
        {
            synchronizationClientDataContract.VersionNumber = string.IsNullOrEmpty(synchronizationClientDataContract.VersionNumber)
                                                                ? "0.0.0.0"
                                                                : synchronizationClientDataContract.VersionNumber;

            // Queues are set up before the record is saved, and only the session queues are bound
            // here; the main queues are bound later, when UpdateClientSynchronizationMainQueues
            // runs for this client.
            await SetupClientSynchronizationMainQueues(synchronizationClientDataContract);
            await _synchronizationClientsManager.RegisterClient(synchronizationClientDataContract);
            await transaction.CommitAsync();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    /// <summary>
    /// Updates the client's queues first and then its stored record, both inside one transaction
    /// scope that is committed synchronously.
    /// </summary>
    public async Task EditClient(Guid id, SynchronizationClientDataContract synchronizationClientDataContract)
    {
        var transaction = _dataContextProvider.CreateTransactionScope();
        try
        {
            var client            = await _synchronizationClientsManager.GetClientById(id);
            var oldAllowedDepartments = client.AllowedDepartments;
            // Departments present in only one list are split out; for old {D1, D2} and new {D2,
            // D3}, removed is {D1} and new is {D3}. A null AllowedDepartments on either side
            // throws here.
            var removedDepartments    = oldAllowedDepartments.Where(d => !synchronizationClientDataContract.AllowedDepartments.Contains(d)).ToList();
            var newDepartments        = synchronizationClientDataContract.AllowedDepartments.Where(a => !oldAllowedDepartments.Contains(a)).ToList();
            
            // Uses the incoming contract, so the new active flag and version decide the
            // subscriptions before the edited record is saved.
            await UpdateClientSynchronizationMainQueues(synchronizationClientDataContract);
            await _synchronizationClientsManager.EditClient(id, synchronizationClientDataContract);
            
            transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    /// <summary>
    /// Creates the nine per-client queues: six plain queues, then the master session and session
    /// queues limited to 250 and the API resource update queue limited to 3000, with each limit
    /// passed unchanged to CreateLimitedQueue.
    /// </summary>
    public async Task CreateClientSynchronizationMainQueues(string clientName)
    {
        var personalQueueName                = SynchronizationNamingHelper.GetPersonalQueueName(clientName);
        var offlineQueueName                 = SynchronizationNamingHelper.GetOfflineQueueName(clientName);
        var sessionQueueName                 = SynchronizationNamingHelper.GetPersonalSessionQueueName(clientName);
        var apiResourceUpdateQueueName       = SynchronizationNamingHelper.GetPersonalApiResourceUpdateQueueName(clientName);
        var fileQueueName                    = SynchronizationNamingHelper.GetPersonalFilePublishQueueName(clientName);
        var masterfileQueueName              = SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(clientName);
        var faildQueueName                   = SynchronizationNamingHelper.GetPersonalFailedMessageQueueName(clientName);
        var mastersessionQueueName           = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(clientName);
        var masterfaildsessionQueueName      = SynchronizationNamingHelper.GetPersonalMasterFailedMessageQueueName(clientName);

        await _synchronizationQueueManager.CreateQueue(fileQueueName);
        await _synchronizationQueueManager.CreateQueue(masterfileQueueName);
        await _synchronizationQueueManager.CreateQueue(masterfaildsessionQueueName);

        await _synchronizationQueueManager.CreateQueue(faildQueueName);
        await _synchronizationQueueManager.CreateQueue(personalQueueName);
        await _synchronizationQueueManager.CreateQueue(offlineQueueName);

        await _synchronizationQueueManager.CreateLimitedQueue(mastersessionQueueName, 250);
        await _synchronizationQueueManager.CreateLimitedQueue(sessionQueueName, 250);
        await _synchronizationQueueManager.CreateLimitedQueue(apiResourceUpdateQueueName, 3000);
    }

    public async Task ChangeClientSyncState(string name, ClientGenerateEventsModeEnum mode)
    {
        await _synchronizationClientsManager.ChangeClientSyncState(name, mode);
    }

    /// <summary>
    /// Rebuilds a client's queues from scratch: deletes all ten of its named queues, recreates and
    /// binds them from a contract holding only name, active flag and version, emits the reset event
    /// through the clients manager, and then reapplies main bindings and subscriptions. The event
    /// is emitted only after the queues exist again.
    /// </summary>
    public async Task EmitResetClientDataBaseEvent(Guid clientId)
    {
        var client = await _synchronizationClientsManager.GetClientById(clientId);
        await DeleteClientQueues(client.Name);

        var contract = new SynchronizationClientDataContract
                       {
                           Name          = client.Name,
                           IsActive      = client.IsActive,
                           VersionNumber = client.VersionNumber
                       };

        await SetupClientSynchronizationMainQueues(contract);
        await _synchronizationClientsManager.EmitResetClientDataBaseEvent(clientId);
        await UpdateClientSynchronizationMainQueues(contract);
    }

    public async Task<Version> GetClientVersion(Guid clientId)
    {
        var client = await _synchronizationClientsManager.GetClientById(clientId);

        return string.IsNullOrEmpty(client.VersionNumber) ? new Version(0, 0, 0, 0) : new Version(client.VersionNumber);
    }

    /// <summary>
    /// The parameters arrive as exchange then queue, but the queue manager takes queue then
    /// exchange, so the arguments are swapped on the way through.
    /// </summary>
    public async Task BindQueueToHeaderExchange(string exchange, string queue, List<string> headers, bool unbind = false)
    {
        if (unbind) await _synchronizationQueueManager.UnbindQueueFromHeaderExchange(queue, exchange, headers);
        else await _synchronizationQueueManager.BindQueueToHeaderExchange(queue, exchange, headers);
    }

    /// <summary>
    /// Binds or, with unbind set, unbinds seven per-client queues to their header exchanges. Queues
    /// fed from the to-clients exchanges (personal, file, API resource update) get both
    /// AllClientsString and the client name as headers; those fed from the to-master and nack
    /// exchanges get only the client name.
    /// </summary>
    public async Task BindClientSynchronizationMainQueues(string clientName, bool unbind = false)
    {
        var toClientsEx      = SynchronizationNamingHelper.GetToClientsHeaderExchangeName();
        var toMasterEx       = SynchronizationNamingHelper.GetToMasterHeaderExchangeName();
        var docToClientsEx   = SynchronizationNamingHelper.GetDocsToClientsHeaderExchangeName();
        var docToMasterEx    = SynchronizationNamingHelper.GetDocsToMasterHeaderExchangeName();
        var masterNackEx     = SynchronizationNamingHelper.GetMasterNackHeaderExchangeName();
        var clientsNackEx    = SynchronizationNamingHelper.GetClientsNackHeaderExchangeName();
        var apiEx            = SynchronizationNamingHelper.GetApiResourceUpdateExchangeName();
        var allClientsString = SynchronizationNamingHelper.AllClientsString;

        var personalQueueName           = SynchronizationNamingHelper.GetPersonalQueueName(clientName);
        var offlineQueueName            = SynchronizationNamingHelper.GetOfflineQueueName(clientName);
        var failedQueueName             = SynchronizationNamingHelper.GetPersonalFailedMessageQueueName(clientName);
        var masterFailedQueueName       = SynchronizationNamingHelper.GetPersonalMasterFailedMessageQueueName(clientName);
        var fileQueueName               = SynchronizationNamingHelper.GetPersonalFilePublishQueueName(clientName);
        var masterFileQueueName         = SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(clientName);
        var apiResourceUpdateQueueName  = SynchronizationNamingHelper.GetPersonalApiResourceUpdateQueueName(clientName);

        // Local helper that captures unbind, so every pair below goes the same direction in one
        // call.
        async Task Action(string exchange, string queue, List<string> headers)
        {
            if (!unbind) await _synchronizationQueueManager.BindQueueToHeaderExchange(queue, exchange, headers);
            else await _synchronizationQueueManager.UnbindQueueFromHeaderExchange(queue, exchange, headers);
        }

        await Action(toClientsEx,    personalQueueName,          new List<string> { allClientsString, clientName });
        await Action(toMasterEx,     offlineQueueName,           new List<string> { clientName });
        await Action(clientsNackEx,  failedQueueName,            new List<string> { clientName });
        await Action(masterNackEx,   masterFailedQueueName,      new List<string> { clientName });
        await Action(docToClientsEx, fileQueueName,              new List<string> { allClientsString, clientName });
        await Action(docToMasterEx,  masterFileQueueName,        new List<string> { clientName });
        await Action(apiEx,          apiResourceUpdateQueueName, new List<string> { allClientsString, clientName });
    }

    /// <summary>
    /// Binds or unbinds the two session queues: the client's session queue to the to-clients
    /// session exchange with both the all-clients and client headers, and the master session queue
    /// to the to-master session exchange with the client name only.
    /// </summary>
    public async Task BindClientSynchronizationSessionQueues(string clientName, bool unbind = false)
    {
        var toMasterSessionEx    = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
        var toClientsSessionEx   = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
        var allClientsString     = SynchronizationNamingHelper.AllClientsString;

        var sessionQueueName       = SynchronizationNamingHelper.GetPersonalSessionQueueName(clientName);
        var masterSessionQueueName = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(clientName);

        async Task Action(string exchange, string queue, List<string> headers)
        {
            if (!unbind) await _synchronizationQueueManager.BindQueueToHeaderExchange(queue, exchange, headers);
            else await _synchronizationQueueManager.UnbindQueueFromHeaderExchange(queue, exchange, headers);
        }

        await Action(toClientsSessionEx, sessionQueueName,       new List<string> { allClientsString, clientName });
        await Action(toMasterSessionEx,  masterSessionQueueName, new List<string> { clientName });
    }

    /// <summary>
    /// Creates all nine queues, binds only the session queues and starts consuming the master
    /// session queue; RegisterClient and EmitResetClientDataBaseEvent call it before the stored
    /// client is touched.
    /// </summary>
    async Task SetupClientSynchronizationMainQueues(SynchronizationClientDataContract synchronizationClientDataContract)
    {
        var masterSessionQueueName = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(synchronizationClientDataContract.Name);
        await CreateClientSynchronizationMainQueues(synchronizationClientDataContract.Name);
        await BindClientSynchronizationSessionQueues(synchronizationClientDataContract.Name);
        await _synchronizationQueueManager.SubscribeQueue(masterSessionQueueName);
    }

    async Task UpdateClientSynchronizationMainQueues(SynchronizationClientDataContract synchronizationClientDataContract)
    {
        var offlineQueueName       = SynchronizationNamingHelper.GetOfflineQueueName(synchronizationClientDataContract.Name);
        var masterSessionQueueName = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(synchronizationClientDataContract.Name);
        var masterFileQueueName    = SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(synchronizationClientDataContract.Name);

        var clientVersion = string.IsNullOrEmpty(synchronizationClientDataContract.VersionNumber) ? new Version(0, 0, 0, 0) : new Version(synchronizationClientDataContract.VersionNumber);

        await _synchronizationQueueManager.SubscribeQueue(masterSessionQueueName);
        await BindClientSynchronizationMainQueues(synchronizationClientDataContract.Name);

        if (!synchronizationClientDataContract.IsActive ||
            clientVersion < ApplicationHelper.MinSyncVersion ||
            clientVersion > ApplicationHelper.VersionNumber)
        {
            await _synchronizationQueueManager.UnSubscribeQueue(offlineQueueName);
            await _synchronizationQueueManager.UnSubscribeQueue(masterFileQueueName);
        }
        else
        {
            // In distributed mode neither branch touches the offline and master file queues, so
            // whatever subscription state they had is kept.
            if (!_distributedSynchronizationManager.IsDistributed)
            {
                await _synchronizationQueueManager.SubscribeQueue(offlineQueueName);
                await _synchronizationQueueManager.SubscribeQueue(masterFileQueueName);
            }
        }
    }

    /// <summary>
    /// Deletes every registered client in turn inside an outer transaction scope, while each
    /// DeleteClient call also opens its own scope inside this one. The first failure propagates and
    /// skips the outer commit.
    /// </summary>
    public async Task DeleteAllClients()
    {
        var transaction = _dataContextProvider.CreateTransactionScope();
        try
        {
            foreach (var id in await _synchronizationClientsManager.GetAllRegisteredClientsIds())
            {
                await DeleteClient(id);
            }

            await transaction.CommitAsync();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    /// <summary>
    /// Deletes the given ids in order through DeleteClient; an exception on one id stops the loop
    /// and leaves later ids untouched. The returned contract is the new instance created at the
    /// start.
    /// </summary>
    public async Task<OperationResultContract> DeleteClients(ListIdsContract deleteContract)
    {
        var result = new OperationResultContract();

        foreach (var id in deleteContract.Ids)
        {
            await DeleteClient(id); 
        }
        
        return result;
    }

    /// <summary>
    /// Loads the client first because the queue names need its Name, deletes the initial queues
    /// recorded on its missions together with the missions, then deletes the ten personal queues,
    /// and finally removes the record and commits.
    /// </summary>
    public async Task DeleteClient(Guid clientId)
    {
        var transaction = _dataContextProvider.CreateTransactionScope();
        try
        {
            var client = await _synchronizationClientsManager.GetClientById(clientId);

            var initialQueueNames = await _synchronizationClientsManager.DeleteClientMissionsAndReturnTheirInitialQueueNames(clientId);
            foreach (var queueName in initialQueueNames) await _synchronizationQueueManager.DeleteQueueNoWait(queueName);

            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalMasterFailedMessageQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalFailedMessageQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalFilePublishQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalSessionQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetOfflineQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalQueueName(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetInitialQueueForClient(client.Name));
            await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalApiResourceUpdateQueueName(client.Name));

            await _synchronizationClientsManager.DeleteClient(clientId);
            await transaction.CommitAsync();
        }
        finally
        {
            transaction.Dispose();
        }
    }

    /// <summary>
    /// Deletes the same ten per-client queues as DeleteClient, including the initial queue, but
    /// leaves missions and the stored client in place.
    /// </summary>
    public async Task DeleteClientQueues(string clientName)
    {
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalMasterFailedMessageQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalFailedMessageQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalFilePublishQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalSessionQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetOfflineQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalQueueName(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetInitialQueueForClient(clientName));
        await _synchronizationQueueManager.DeleteQueueNoWait(SynchronizationNamingHelper.GetPersonalApiResourceUpdateQueueName(clientName));
    }

    /// <summary>
    /// Only missions flagged ShouldSynchronize whose client is active count as currently
    /// synchronized; the result is the list of those client names.
    /// </summary>
    async Task<List<string>> GetClientsSynchronizedForMission(Guid missionId)
    {
        var shouldSynchronize = true;
        var isActive = true;
        return await _synchronizationClientMissionRepository.GetMany(a => a.MissionId              == missionId
                                                                       && a.ShouldSynchronize      == shouldSynchronize
                                                                       && a.SynchronizationClient.IsActive == isActive)
                                                            .Select(a => a.SynchronizationClient.Name)
                                                            .ToListAsync();
    }

    /// <summary>
    /// Compares current and desired client sets for a mission. With current {A, B} and desired {B,
    /// C}, C goes to ClientsToEnableSynchronization and A to ClientsToDisableSynchronization;
    /// clients in both lists are left out of the result.
    /// </summary>
    public async Task<SynchronizationClientsChangesResult> GetClientsSynchronizationChangesForMission(Guid missionId)
    {
        var synchronizedClientsForMission = await GetClientsSynchronizedForMission(missionId);
        var clientsWhichShouldBeSynchronized = await _synchronizationStrategyService.GetSynchronizationStrategy().GetClientNamesForNewMissionSynchronization(missionId);

        var synchronizationClientsChangesResult = new SynchronizationClientsChangesResult { MissionId = missionId };
        foreach (var clientName in clientsWhichShouldBeSynchronized.Where(clientName => !synchronizedClientsForMission.Contains(clientName)))
        {
            synchronizationClientsChangesResult.ClientsToEnableSynchronization.Add(clientName);
        }

        foreach (var clientName in synchronizedClientsForMission.Where(clientName => !clientsWhichShouldBeSynchronized.Contains(clientName)))
        {
            synchronizationClientsChangesResult.ClientsToDisableSynchronization.Add(clientName);
        }

        return synchronizationClientsChangesResult;
    }

    /// <summary>
    /// The per-client Enable and Disable methods below each subscribe or unsubscribe a single
    /// queue, with no check on the client's active flag or version.
    /// </summary>
    public async Task EnableDocumentArchiveConsuming(string clientName)
    {
        var docsQueueName = SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(clientName);
        await _synchronizationQueueManager.SubscribeQueue(docsQueueName);
    }

    public async Task EnableOfflineConsuming(string clientName)
    {
        var offlineQueueName = SynchronizationNamingHelper.GetOfflineQueueName(clientName);
        await _synchronizationQueueManager.SubscribeQueue(offlineQueueName);
    }

    public async Task EnableSessionConsuming(string clientName)
    {
        var mastersessionQueueName = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(clientName);
        await _synchronizationQueueManager.SubscribeQueue(mastersessionQueueName);
    }

    public async Task DisableDocumentArchiveConsuming(string clientName)
    {
        var docsQueueName = SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(clientName);
        await _synchronizationQueueManager.UnSubscribeQueue(docsQueueName);
    }

    public async Task DisableOfflineConsuming(string clientName)
    {
        var offlineQueueName = SynchronizationNamingHelper.GetOfflineQueueName(clientName);
        await _synchronizationQueueManager.UnSubscribeQueue(offlineQueueName);
    }

    public async Task DisableSessionConsuming(string clientName)
    {
        var mastersessionQueueName = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(clientName);
        await _synchronizationQueueManager.UnSubscribeQueue(mastersessionQueueName);
    }

    /// <summary>
    /// Subscribes the master file publish queue of every registered client, with no active or
    /// version check.
    /// </summary>
    public async Task EnableDocumentArchiveConsuming()
    {
        var clients = await _synchronizationClientsManager.GetRegisteredClients();
        foreach (var synchronizationClientDataContract in clients)
        {
            var mastersessionQueueName = SynchronizationNamingHelper.GetPersonalMasterFilePublishQueueName(synchronizationClientDataContract.Name);
            await _synchronizationQueueManager.SubscribeQueue(mastersessionQueueName);
        }
    }

    /// <summary>
    /// The heartbeat queue is a single system queue, not tied to any client.
    /// </summary>
    public async Task EnableHeartbeatConsuming()
    {
        var heartbeatQueueName = SynchronizationNamingHelper.GetSystemHeartbeatQueueName();
        await _synchronizationQueueManager.SubscribeQueue(heartbeatQueueName);
    }

    /// <summary>
    /// Subscribes offline queues only for clients whose parsed version lies within MinSyncVersion
    /// to VersionNumber inclusive; unlike UpdateClientSynchronizationMainQueues it does not check
    /// IsActive or distributed mode.
    /// </summary>
    public async Task EnableOfflineConsuming()
    {
        var clients = await _synchronizationClientsManager.GetRegisteredClients();
        foreach (var synchronizationClientDataContract in clients)
        {
            var clientVersion = string.IsNullOrEmpty(synchronizationClientDataContract.VersionNumber) ? new Version(0, 0, 0, 0) : new Version(synchronizationClientDataContract.VersionNumber);
            if (clientVersion < ApplicationHelper.MinSyncVersion || clientVersion > ApplicationHelper.VersionNumber)
            {
                continue;
            }

            var offlineQueueName = SynchronizationNamingHelper.GetOfflineQueueName(synchronizationClientDataContract.Name);
            await _synchronizationQueueManager.SubscribeQueue(offlineQueueName);
        }
    }

    /// <summary>
    /// Subscribes the master session queue of every registered client, with no active or version
    /// check.
    /// </summary>
    public async Task EnableSessionConsuming()
    {
        var clients = await _synchronizationClientsManager.GetRegisteredClients();
        foreach (var synchronizationClientDataContract in clients)
        {
            var mastersessionQueueName = SynchronizationNamingHelper.GetPersonalMasterSessionQueueName(synchronizationClientDataContract.Name);
            await _synchronizationQueueManager.SubscribeQueue(mastersessionQueueName);
        }
    }

    /// <summary>
    /// Builds the grid rows: message counts for active clients and the initials of users with live
    /// synchronization sessions per client. The inner join drops sessions whose user is not found,
    /// and several sessions by one user on a client repeat their initials. For example, sessions on
    /// client X by users with initials AB and CD give X the ActiveUsers list [AB, CD].
    /// </summary>
    public async Task<List<SynchronizationClientGridContract>> GetRegisteredClientsForGrid()
    {
        var result = await _synchronizationClientsManager.GetSynchronizationClientsDataForGrid();

        var synchronizationSessions = await _userSessionManager.GetSynchronizationSessions();

        var userIds = synchronizationSessions.Select(a => a.UserId);

        // userIds is an unevaluated sequence over the sessions and is passed straight into the
        // query's Contains.
        var users = await _usersRepository.GetMany(a => userIds.Contains(a.Id))
                                          .Select(a => new
                                                       {
                                                           a.Id,
                                                           a.Initials
                                                       })
                                          .ToListAsync();

        var clientsDictionary = synchronizationSessions.Join(users, a => a.UserId, b => b.Id, (session, user) => new
                                                                                                                   {
                                                                                                                       session.UserId,
                                                                                                                       session.SynchronizationClientName,
                                                                                                                       user.Initials
                                                                                                                   })
                                                       .GroupBy(a => a.SynchronizationClientName)
                                                       .ToDictionary(a => a.Key, a => a.ToList());
        foreach (var clientItem in result)
        {
            if (clientItem.IsActive)
            {
                await FillInformationAboutClientEvents(clientItem);
            }

            // Clients with no matching sessions get an empty list instead of null.
            if (clientsDictionary.TryGetValue(clientItem.Name, out var users1))
            {
                clientItem.ActiveUsers = users1.Select(b => b.Initials).ToList();
            }
            else
            {
                clientItem.ActiveUsers = new List<string>();
            }
        }

        return result;
    }

    /// <summary>
    /// Client events are counted on the offline queue, which is bound to the to-master exchange,
    /// and master events on the personal queue, which is bound to the to-clients exchange.
    /// </summary>
    async Task FillInformationAboutClientEvents(SynchronizationClientGridContract clientItem)
    {
        clientItem.NumberOfClientEvents = await _synchronizationQueueManager.GetNumberOfMessagesOnQueue(SynchronizationNamingHelper.GetOfflineQueueName(clientItem.Name));
        clientItem.NumberOfMasterEvents = await _synchronizationQueueManager.GetNumberOfMessagesOnQueue(SynchronizationNamingHelper.GetPersonalQueueName(clientItem.Name));
    }

    /// <summary>
    /// Writes the given date through the manager's last notification date update.
    /// </summary>
    public async Task UpdateClientLastActivityDate(string clientName, DateTime date)
    {
        await _synchronizationClientsManager.UpdateClientLastNotificationDate(clientName, date);
    }

    public async Task<SynchronizationClientDataContract> GetClient(string clientName)
    {
        return await _synchronizationClientsManager.GetClientByName(clientName);
    }

    /// <summary>
    /// Blocks the calling thread on GetClientById through Result and returns the active flag
    /// wrapped in an already completed task.
    /// </summary>
    public Task<bool> IsClientActive(Guid clientId)
    {
        return Task.FromResult(_synchronizationClientsManager.GetClientById(clientId).Result.IsActive);
    }
}
