using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.DataAccess.DataContext.Repositories;
using System.Threading.Tasks;
using Framework.DataAccess.DataContext;
using Common.Extensions;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Exceptions.SynchronizationExceptions;
using Common.Enums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Common.Logging;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.Helpers;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Common;
using Newtonsoft.Json;
using System.Threading;
using Common.Enums.EntityEnums;
using DomainModel;
using Enums;

namespace DomainServices.Services.Synchronization.Internal.Management
{
    public class SynchronizationMasterClientsManager : ISynchronizationMasterClientsManager
    {
        private readonly IEventEmitter _eventPublisher;
        private readonly ILogger _logger;

        private readonly ISynchronizationMasterMissionEventsGenerator _missionEventGenerator;
        private readonly ISynchronizationEventRouterService _synchronizationEventRouterService;

        private readonly IMasterEventStorage _eventStorage;
        /// <summary>
        /// Opens shared data-context scopes in EditClient and GetClientByName, and gives
        /// UpdateClientLastNotificationDate the raw context for a set-based update.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;

        /// <summary>
        /// Holds the same entity type as _synchronizationClientMissionRepository; of the two, only
        /// StartInitialSync uses this one.
        /// </summary>
        private readonly IRepository<SynchronizationMasterClientMission> _syncMissionRepository;
        private readonly IRepository<SynchronizationMasterClient> _synchronizationClientRepository;
        private readonly IRepository<SynchronizationMasterClientMission> _synchronizationClientMissionRepository;
        private readonly IRepository<SynchronizationMasterClientDepartmentStation> _synchronizationMasterClientDepartmentStationRepository;

        public SynchronizationMasterClientsManager(IEventEmitter eventPublisher, ILogger logger,
            ISynchronizationMasterMissionEventsGenerator synchronizationMasterMissionEventsGenerator,
            ISynchronizationEventRouterService synchronizationEventRouterService, IMasterEventStorage eventStorage,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<SynchronizationMasterClientMission> syncMissionRepository,
            IRepository<SynchronizationMasterClient> synchronizationClientRepository,
            IRepository<SynchronizationMasterClientMission> synchronizationClientMissionRepository,
            IRepository<SynchronizationMasterClientDepartmentStation> synchronizationMasterClientDepartmentStationRepository)
        {
            _eventPublisher = eventPublisher;
            _logger = logger;
            _missionEventGenerator = synchronizationMasterMissionEventsGenerator;
            _synchronizationEventRouterService = synchronizationEventRouterService;
            _eventStorage = eventStorage;
            _dataContextProvider = dataContextProvider;

            _syncMissionRepository = syncMissionRepository;
            _synchronizationClientRepository = synchronizationClientRepository;
            _synchronizationClientMissionRepository = synchronizationClientMissionRepository;
            _synchronizationMasterClientDepartmentStationRepository =
                synchronizationMasterClientDepartmentStationRepository;
        }

        private const int maxNumberOfUpdatingMissionStatesInOneQuery = 300;

        /// <summary>
        /// Returns the id from AddAsync for a new name, or Guid.Empty when a client with that name
        /// already exists; a null contract throws ArgumentNullException.
        /// </summary>
        public async Task<Guid> RegisterClient(
            SynchronizationClientDataContract synchronizationClientDataContract)
        {
            if (synchronizationClientDataContract == null)
            {
                throw new ArgumentNullException(nameof(synchronizationClientDataContract));
            }

            // The name is compared with plain equality, unlike IsClientRegistered and
            // GetSynchronizationClientByName, which lower-case both sides.
            var isClientAlreadyRegistered = await _synchronizationClientRepository.AnyAsync(a => a.Name == synchronizationClientDataContract.Name);
            if (!isClientAlreadyRegistered)
            {
                // Forces the flag on the caller's contract, so the entity built below always gets
                // true whatever the caller sent, and the caller sees its object changed.
                synchronizationClientDataContract.isAlwaysOffline = true;
                // A new client starts in state New with events generation mode None and NeedUpdate
                // set, so it is treated as needing a full load.
                var syncClient = new SynchronizationMasterClient
                {
                    VersionNumber = synchronizationClientDataContract.VersionNumber,
                    Name = synchronizationClientDataContract.Name,
                    AllowElsMissionSynchronization = synchronizationClientDataContract.AllowElsMissionSynchronization,
                    UseDepartmentMissionAccess = synchronizationClientDataContract.UseDepartmentMissionAccess,
                    FullSynchronization = synchronizationClientDataContract.FullSynchronization,
                    OnlyActiveMissionSynchronization = synchronizationClientDataContract.OnlyActiveMissionSynchronization,
                    IsActive = synchronizationClientDataContract.IsActive,
                    isAlwaysOffline = synchronizationClientDataContract.isAlwaysOffline,
                    EventsGenerationMode = ClientGenerateEventsModeEnum.None,
                    State = ClientDataBaseState.New,
                    NeedUpdate = true,
                };

                // With no AllowedDepartments, the client gets no department rows and
                // DepartmentChangeLog is left unset.
                if (synchronizationClientDataContract.AllowedDepartments != null)
                {
                    syncClient.AllowedDepartments = synchronizationClientDataContract.AllowedDepartments
                        .Select(a => new SynchronizationMasterClientDepartmentStation
                        {
                            DepartmentStationId = a
                        })
                        .ToList();
                    // Every allowed department is logged as new and none as removed; for
                    // departments A and B, NewDepartments is [A, B] and RemovedDepartments is
                    // empty.
                    var changeLog = new DepartmentChangeLog
                    {
                        NewDepartments = syncClient.AllowedDepartments.Select(c => c.DepartmentStationId).ToList(),
                        RemovedDepartments = new List<Guid>()
                    };
                    syncClient.DepartmentChangeLog = JsonConvert.SerializeObject(changeLog);
                }

                return await _synchronizationClientRepository.AddAsync(syncClient);
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Emits the mission's generated events for one client, records the client on the router,
        /// then creates or re-enables the client-mission row.
        /// </summary>
        public async Task EnableMissionSynchronization(string clientName, Guid missionId)
        {
            _logger.WorkflowInfo($"Generating mission events. MissionId: {missionId}, ClientName: {clientName}.");
            // The second argument is passed as null.
            var events = await _missionEventGenerator.GenerateEvents(missionId, null);

            // One list instance serves as the headers of every event in the loop and as the
            // routing headers of each emit.
            var headers = new List<string> { clientName };
            _logger.WorkflowInfo($"Publishing mission events. EventCount: {events.Count}.");
            foreach (var e in events)
            {
                e.Headers = headers;
                // Each event goes to the to-clients header exchange with store set and publish and
                // internalQueue cleared.
                await _eventPublisher.EmitEvent(e, SynchronizationNamingHelper.GetToClientsHeaderExchangeName(),
                    store: true, publish: false, internalQueue: false, headers: headers);
            }

            // The empty-name check below runs only after the events are emitted and the route is
            // assigned.
            _synchronizationEventRouterService.AssignClientToMission(missionId, clientName);

            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentException(nameof(clientName));
            }

            // Throws SynchronizationException when no client matches the name case-insensitively.
            var client = await this.GetSynchronizationClientByName(clientName);
            var searchedClient = client;
            var searchedMission = await _synchronizationClientMissionRepository.GetFirstOrDefaultAsync(
                a => (a.MissionId == missionId) && (a.SynchronizationClientId == searchedClient.Id));
            // Re-enabling an existing row nulls both event-id cursors and sets the status to
            // Started.
            if (searchedMission != null)
            {
                searchedMission.ShouldSynchronize = true;
                searchedMission.DateModified = DateTime.UtcNow;
                searchedMission.LastPublishedEventId = null;
                searchedMission.LastSynchronizedEventId = null;
                searchedMission.SynchronizationMissionClientStatus = SynchronizationMissionClientStatusEnum.Started;
                await _synchronizationClientMissionRepository.UpdateAsync(searchedMission);
            }
            else
            {
                // A new row leaves LastPublishedEventId and LastSynchronizedEventId unset,
                // matching the cleared cursors of the re-enable branch.
                searchedMission = new SynchronizationMasterClientMission
                {
                    MissionId = missionId,
                    ShouldSynchronize = true,
                    SynchronizationMissionClientStatus = SynchronizationMissionClientStatusEnum.Started,
                    DateCreated = DateTime.UtcNow,
                    DateModified = DateTime.UtcNow,
                    SynchronizationClientId = searchedClient.Id
                };

                _logger.WorkflowInfo($"Adding mission to synchronization client missions. MissionId: {missionId}.");
                await _synchronizationClientMissionRepository.AddAsync(searchedMission);
            }
        }

        /// <summary>
        /// Turns off one client's mission subscription; a missing row is only logged, and nothing
        /// is emitted or removed from the router.
        /// </summary>
        public async Task DisableMissionSynchronization(string clientName, Guid missionId)
        {
            var now = DateTime.UtcNow;
            // The client name is matched exactly here, not lower-cased as in
            // GetSynchronizationClientByName.
            var mission = await _synchronizationClientMissionRepository.GetFirstOrDefaultAsync(
                a => a.MissionId == missionId && a.SynchronizationClient.Name == clientName);
            if (mission == null)
            {
                _logger.Info($"DisableMissionSynchronization: no SynchronizationMasterClientMission found for client {clientName} and mission {missionId}.");
                return;
            }
            // The row is kept with ShouldSynchronize false, and its event-id cursors and
            // LastPublishedDate are cleared.
            mission.ShouldSynchronize = false;
            mission.DateModified = now;
            mission.LastSynchronizedEventId = null;
            mission.LastPublishedEventId = null;
            mission.LastPublishedDate = null;

            // Only DbUpdateConcurrencyException is caught; it is logged and the method returns
            // normally. If UpdateAsync throws it, the route removal and the event emit are
            // skipped.
            try
            {
                await _synchronizationClientMissionRepository.UpdateAsync(mission);
                // The route is removed only after the row update has succeeded.
                _synchronizationEventRouterService.RemoveClientFromMission(missionId, clientName);
                // The delete contract carries the same timestamp written to DateModified, and the
                // event is keyed by the mission id and the row's SiteId.
                var globalEvent =
                    PrepareGlobalEvent(SynchronizationEventType.Mission_Edit,
                        new BaseSynchronizationDeleteContract(now),
                        missionId,
                        mission.SiteId);
                var headers = new List<string> { clientName };
                globalEvent.Headers = headers;
                await _eventPublisher.EmitEvent(globalEvent,
                        SynchronizationNamingHelper.GetToClientsHeaderExchangeName(),
                        store: true,
                        publish: false,
                        internalQueue: false,
                        headers: headers);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                _logger.Error(ex, "Concurrency conflict when disabling mission synchronization for client {ClientName}, mission {MissionId}.", clientName, missionId);
            }
        }

        /// <summary>
        /// Wraps the contract in a System-category event keyed by key and siteId.
        /// </summary>
        private BaseSynchronizationEvent PrepareGlobalEvent(SynchronizationEventType eventType, object contract, Guid key, Guid siteId)
        {
            return new BaseSynchronizationEvent(eventType, SynchronizationEventCategory.System, contract, key, siteId);
        }

        /// <summary>
        /// True only when a row for this mission and exact client name exists with
        /// ShouldSynchronize set; disabled rows count as absent.
        /// </summary>
        public async Task<bool> IsClientInMission(string clientName, Guid missionId)
        {
            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentException(nameof(clientName));
            }

            // Comparing against a captured local rather than a literal lets EF Core send the value
            // as a query parameter.
            var shouldSynchronize = true;
            return await _synchronizationClientMissionRepository.AnyAsync(
                a => a.MissionId == missionId && a.ShouldSynchronize == shouldSynchronize && a.SynchronizationClient.Name == clientName);
        }

        /// <summary>
        /// Reads the client-wide published-date cursor; an unregistered name throws
        /// SynchronizationException from the lookup helper.
        /// </summary>
        public async Task<DateTime?> GetLastPublishedEventDate(string clientName)
        {
            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentNullException(clientName);
            }

            var client = await GetSynchronizationClientByName(clientName);
            return client.LastPublishedGlobalEventDate;
        }

        /// <summary>
        /// Writes only the client-wide LastPublishedGlobalEventDate; the missionId argument does
        /// not change what is written, and a null date clears the stored value.
        /// </summary>
        public async Task UpdateLastPublishedEventDate(string clientName, Guid? missionId, DateTime? date)
        {
            if (String.IsNullOrEmpty(clientName))
            {
                throw new ArgumentNullException(clientName);
            }

            await this.UpdateClientLastPublishedGlobalEventDate(clientName,date);
        }

        /// <summary>
        /// With a mission id, returns that mission row's cursor and throws if the row is missing,
        /// whatever its ShouldSynchronize; without one, returns the client's global cursor.
        /// </summary>
        public async Task<Guid?> GetLastSynchronizedEventId(string clientName, Guid? missionId)
        {
            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentNullException(clientName);
            }

            if (missionId.HasValue)
            {
                var searchedClientForMission = await _synchronizationClientMissionRepository.GetFirstOrDefaultAsync(
                    a => a.MissionId == missionId && a.SynchronizationClient.Name == clientName);
                if (searchedClientForMission == null)
                {
                    throw new SynchronizationException($"Client {clientName} is not in mission {missionId}!");
                }

                return searchedClientForMission.LastSynchronizedEventId;
            }
            else
            {
                var searchedClient = await GetSynchronizationClientByName(clientName);

                return searchedClient.LastSynchronizedGlobalEventId;
            }
        }

        /// <summary>
        /// Loads every client into memory and maps it; AllowedDepartments and isAlwaysOffline are
        /// not filled in these contracts.
        /// </summary>
        public async Task<List<SynchronizationClientDataContract>> GetRegisteredClients()
        {
            var allClients = _synchronizationClientRepository.GetAll();

            var list = await allClients.ToListAsync();

            var returnList = new List<SynchronizationClientDataContract>();
            returnList.AddRange(list.Select(c => new SynchronizationClientDataContract
            {
                Name = c.Name,
                AllowElsMissionSynchronization = c.AllowElsMissionSynchronization,
                FullSynchronization = c.FullSynchronization,
                UseDepartmentMissionAccess = c.UseDepartmentMissionAccess,
                OnlyActiveMissionSynchronization = c.OnlyActiveMissionSynchronization,
                IsActive = c.IsActive,
                EventsGenerationMode = c.EventsGenerationMode,
                VersionNumber = c.VersionNumber,
                Id = c.Id
            }));

            return returnList;
        }

        public async Task<List<Guid>> GetAllRegisteredClientsIds()
        {
            return await _synchronizationClientRepository
                .GetAll().Select(x => x.Id).ToListAsync();
        }

        /// <summary>
        /// Loads through the synchronous GetSingle before the asynchronous update.
        /// </summary>
        public async Task ChangeClientSyncState(string name, ClientGenerateEventsModeEnum mode)
        {
            var client = _synchronizationClientRepository.GetSingle(c => c.Name == name);
            client.EventsGenerationMode = mode;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        /// <summary>
        /// Marks the client as fully loaded: active, NeedUpdate cleared, change log emptied, state
        /// Clean, and the published-date cursor moved to the current UTC time.
        /// </summary>
        public async Task SetClientUpToDate(string clientName)
        {
            var client = await this._synchronizationClientRepository.GetFirstOrDefaultAsync(c => c.Name == clientName);
            client.NeedUpdate = false;
            client.IsActive = true;
            var changeLog = new DepartmentChangeLog
            {
                NewDepartments = new List<Guid>(),
                RemovedDepartments = new List<Guid>()
            };
            client.LastPublishedGlobalEventDate = DateTime.UtcNow;
            client.DepartmentChangeLog = JsonConvert.SerializeObject(changeLog);
            client.State = ClientDataBaseState.Clean;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        /// <summary>
        /// Asks a client to reset its database; while the client is Updating nothing happens,
        /// otherwise it is made inactive, set to NotLoaded and saved before the event is sent.
        /// </summary>
        public async Task EmitResetClientDataBaseEvent(Guid clientId)
        {
            var client = await _synchronizationClientRepository.GetFirstOrDefaultAsync(c => c.Id == clientId);
            if (client.State == ClientDataBaseState.Updating) return;
            client.NeedUpdate = true;
            client.IsActive = false;
            client.State = ClientDataBaseState.NotLoaded;

            await _synchronizationClientRepository.UpdateAsync(client);

            // The event has no key, carries the client's SiteId and is addressed to the client
            // through a header holding its name.
            var changeEvent = new BaseSynchronizationEvent(SynchronizationEventType.System_ResetDB, SynchronizationEventCategory.Synchronization, new ResetClientDataBaseContract
                {
                    ClientName = client.Name,
                }, key: null, siteId: client.SiteId)
                { Headers = new List<string> { client.Name } };
            // Unlike the mission events, this one goes to the session header exchange with store
            // cleared and publish and internalQueue set.
            await _eventPublisher.EmitEvent(changeEvent, SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName(), store: false, publish: true, internalQueue: true, changeEvent.Headers);
        }

        /// <summary>
        /// Loads the client with its AllowedDepartments, matching the name exactly, because the
        /// rebuilt change log below needs the department ids.
        /// </summary>
        public async Task StartInitialSync(ResetClientDataBaseContract contract)
        {
            var client = await this._synchronizationClientRepository.GetMany(c => c.Name == contract.ClientName).Include(c => c.AllowedDepartments).FirstOrDefaultAsync();
            // A Cancelled contract records Cancelled whatever state the client is in and leaves
            // its missions untouched.
            if (contract.State == ClientDataBaseState.Cancelled)
            {
                client.State = ClientDataBaseState.Cancelled;
                await _synchronizationClientRepository.UpdateAsync(client);
            }
            else
            {
                // Only a client not in the New, Updating, Cancelled or Clean state gets its missions
                // and cursors reset here.
                if ((client.State != ClientDataBaseState.New && client.State != ClientDataBaseState.Updating) &&
                    client.State != ClientDataBaseState.Cancelled && client.State != ClientDataBaseState.Clean)
                {
                    // For example, a client set to NotLoaded by EmitResetClientDataBaseEvent
                    // passes the check and moves back to New with NeedUpdate set.
                    client.State = ClientDataBaseState.New;
                    client.NeedUpdate = true;
                    // Removes every mission row of the client, so later mission enables start from
                    // new rows.
                    var missions = this._syncMissionRepository.GetMany(m => m.SynchronizationClientId == client.Id);
                    await this._syncMissionRepository.DeleteRangeAsync(missions);
                    // As at registration, all allowed departments are logged as new so the client
                    // receives every one of them again.
                    var changeLog = new DepartmentChangeLog
                    {
                        NewDepartments = client.AllowedDepartments.Select(c => c.DepartmentStationId).ToList(),
                        RemovedDepartments = new List<Guid>()
                    };
                    client.DepartmentChangeLog = JsonConvert.SerializeObject(changeLog);
                    // Clearing the published-date cursor leaves no recorded global publish point
                    // until SetClientUpToDate stamps one.
                    client.LastPublishedGlobalEventDate = null;
                    await _synchronizationClientRepository.UpdateAsync(client);
                }
            }
        }

        public async Task ActiveClient(string name)
        {
            var client = await this._synchronizationClientRepository.GetFirstOrDefaultAsync(c => c.Name == name);
            client.IsActive = true;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        /// <summary>
        /// Sets any state directly, with no check on the current one.
        /// </summary>
        public async Task SetClientDBState(string name, ClientDataBaseState state)
        {
            var client = await this._synchronizationClientRepository.GetFirstOrDefaultAsync(c => c.Name == name);
            client.State = state;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        /// <summary>
        /// Updates the client's flags and reconciles its department rows with the DTO's list; the
        /// repository calls run while the provider's shared scope is open.
        /// </summary>
        public async Task<OperationResultContract> EditClient(Guid id, SynchronizationClientDataContract clientDto)
        {
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                // The string names the AllowedDepartments navigation to include, which the
                // department diff below reads.
                var client = await _synchronizationClientRepository.GetSingleByIdAsync(id, "AllowedDepartments");
                // As in RegisterClient, isAlwaysOffline is forced to true on the DTO before it is
                // copied.
                clientDto.isAlwaysOffline = true;
                client.UseDepartmentMissionAccess = clientDto.UseDepartmentMissionAccess;
                client.AllowElsMissionSynchronization = clientDto.AllowElsMissionSynchronization;
                client.OnlyActiveMissionSynchronization = clientDto.OnlyActiveMissionSynchronization;
                client.FullSynchronization = clientDto.FullSynchronization;
                client.IsActive = clientDto.IsActive;
                client.isAlwaysOffline = clientDto.isAlwaysOffline;
                client.VersionNumber = clientDto.VersionNumber;
                // Set difference in both directions: old [A, B] and new [B, C] give removed [A]
                // and new [C], and B is left untouched.
                List<Guid> removedDepartments = new List<Guid>();
                List<Guid> newDepartments = new List<Guid>();
                List<Guid> oldDepartments = client.AllowedDepartments
                    .Select(d => d.DepartmentStationId)
                    .ToList();
                // A null list counts as empty, so every existing department is removed.
                var newDepartmentList = clientDto.AllowedDepartments ?? new List<Guid>();

                removedDepartments = oldDepartments
                    .Where(old => !newDepartmentList.Contains(old))
                    .ToList();
                newDepartments = newDepartmentList
                    .Where(n => !oldDepartments.Contains(n))
                    .ToList();
            
                if (removedDepartments.Any())
                {
                    var toRemoveEntities = client.AllowedDepartments
                        .Where(d => removedDepartments.Contains(d.DepartmentStationId))
                        .ToList();
                    await _synchronizationMasterClientDepartmentStationRepository.DeleteRangeAsync(toRemoveEntities);
                }

                if (newDepartments.Any())
                {
                    // New rows are linked by the client id rather than through the navigation
                    // collection.
                    var toAddEntities = newDepartments.Select(depId => new SynchronizationMasterClientDepartmentStation
                    {
                        DepartmentStationId = depId,
                        SynchronizationMasterClientId = client.Id
                    });
                    await _synchronizationMasterClientDepartmentStationRepository.AddRangeAsync(toAddEntities);
                }

                // The serialized log replaces any earlier one not yet cleared by SetClientUpToDate
                // instead of merging with it.
                var changeLog = new DepartmentChangeLog { RemovedDepartments = removedDepartments, NewDepartments = newDepartments };
                // NeedUpdate is set even when no department changed.
                client.NeedUpdate = true;
                client.DepartmentChangeLog = JsonConvert.SerializeObject(changeLog);
                await _synchronizationClientRepository.UpdateAsync(client);
            }
            // Returns an empty result on success; failures surface as exceptions.
            return new OperationResultContract();
        }

        /// <summary>
        /// Rows are loaded into memory before deletion, so their InitialQueueName values can still
        /// be read after DeleteRangeAsync.
        /// </summary>
        public async Task<IEnumerable<string>> DeleteClientMissionsAndReturnTheirInitialQueueNames(Guid clientId)
        {
            var clientMissions = await _synchronizationClientMissionRepository.GetMany(a => a.SynchronizationClientId == clientId)
                .ToListAsync();

            await _synchronizationClientMissionRepository.DeleteRangeAsync(clientMissions);
            // The filter runs lazily over the in-memory list and skips rows whose queue name is
            // null or empty.
            return clientMissions.Where(x => !x.InitialQueueName.IsNullOrEmpty()).Select(x => x.InitialQueueName);
        }

        /// <summary>
        /// An unknown id is a no-op; otherwise the client's department rows are deleted first and
        /// then the client.
        /// </summary>
        public async Task DeleteClient(Guid clientId)
        {
            var client = await _synchronizationClientRepository.GetFirstOrDefaultAsync(a => a.Id == clientId, "AllowedDepartments");
            
            if (client != null)
            {
                if (client.AllowedDepartments.Any())
                {
                    await _synchronizationMasterClientDepartmentStationRepository.DeleteRangeAsync(client.AllowedDepartments);
                }
                await _synchronizationClientRepository.DeleteAsync(client);
            }
        }

        /// <summary>
        /// Loads the client with AllowedDepartments and maps it, including the department ids.
        /// </summary>
        public async Task<SynchronizationClientDataContract?> GetClientById(Guid id)
        {
            var item = await this._synchronizationClientRepository.GetSingleByIdAsync(id,"AllowedDepartments");
            return new SynchronizationClientDataContract()
            {
                Id = item.Id,
                Name = item.Name,
                UseDepartmentMissionAccess = item.UseDepartmentMissionAccess,
                AllowElsMissionSynchronization = item.AllowElsMissionSynchronization,
                FullSynchronization = item.FullSynchronization,
                EventsGenerationMode = item.EventsGenerationMode,
                IsActive = item.IsActive,
                OnlyActiveMissionSynchronization = item.OnlyActiveMissionSynchronization,
                VersionNumber = item.VersionNumber,
                isAlwaysOffline = item.isAlwaysOffline,
                AllowedDepartments = item.AllowedDepartments.Select(a=>a.DepartmentStationId).ToList()
            };
        }

        /// <summary>
        /// Lists mission ids with ShouldSynchronize set for an exactly matched client name.
        /// </summary>
        public async Task<List<Guid>> GetMissionIdsSynchronizedForClient(string clientName)
        {
            var shouldSynchronize = true;
            return await _synchronizationClientMissionRepository.GetMany(a => a.SynchronizationClient.Name == clientName && a.ShouldSynchronize == shouldSynchronize)
                .Select(a => a.MissionId)
                .ToListAsync();
        }

        /// <summary>
        /// Unlike GetSynchronizationClientByName, returns null for an unknown name instead of
        /// throwing, and matches the name exactly.
        /// </summary>
        public async Task<SynchronizationClientDataContract> GetClientByName(string clientName)
        {
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                var item = await _synchronizationClientRepository.GetFirstOrDefaultAsync(a => a.Name == clientName, "AllowedDepartments");

                if (item != null)
                {
                    return new SynchronizationClientDataContract()
                    {
                        Id = item.Id,
                        Name = item.Name,
                        UseDepartmentMissionAccess = item.UseDepartmentMissionAccess,
                        AllowElsMissionSynchronization = item.AllowElsMissionSynchronization,
                        FullSynchronization = item.FullSynchronization,
                        EventsGenerationMode = item.EventsGenerationMode,
                        IsActive = item.IsActive,
                        OnlyActiveMissionSynchronization = item.OnlyActiveMissionSynchronization,
                        VersionNumber = item.VersionNumber,
                        isAlwaysOffline = item.isAlwaysOffline,
                        AllowedDepartments = item.AllowedDepartments.Select(a=>a.DepartmentStationId).ToList()
                    };
                }

                return null;
            }
        }

        /// <summary>
        /// Lower-cases both sides, so "Alpha" and "ALPHA" count as the same client.
        /// </summary>
        public async Task<bool> IsClientRegistered(string clientName)
        {
            return await _synchronizationClientRepository.AnyAsync(a => a.Name.ToLower() == clientName.ToLower());
        }

        /// <summary>
        /// Returns one client-name and mission pair for each enabled mission row whose client is
        /// active.
        /// </summary>
        public async Task<List<SynchronizationClientMissionContract>> GetSynchronizedMissionsForClients()
        {
            var shouldSynchronize = true;
            var isActive = true;
            return await _synchronizationClientMissionRepository.GetMany(a => a.ShouldSynchronize == shouldSynchronize && a.SynchronizationClient.IsActive == isActive)
                .Select(a => new SynchronizationClientMissionContract
                {
                    ClientName = a.SynchronizationClient.Name,
                    MissionId = a.MissionId
                }).ToListAsync();
        }

        /// <summary>
        /// Fields are projected in the query; the day counts are computed afterwards in memory
        /// against the current UTC time.
        /// </summary>
        public async Task<List<SynchronizationClientGridContract>> GetSynchronizationClientsDataForGrid()
        {
            var clients = await _synchronizationClientRepository.GetAll()
                .Select(a => new SynchronizationClientGridContract
                {
                    Id = a.Id,
                    Name = a.Name,
                    UseDepartmentMissionAccess = a.UseDepartmentMissionAccess,
                    AllowElsMissionSynchronization = a.AllowElsMissionSynchronization,
                    FullSynchronization = a.FullSynchronization,
                    EventsGenerationMode = a.EventsGenerationMode,
                    EventsGenerationModeString = a.EventsGenerationMode.ToString(),
                    IsActive = a.IsActive,
                    OnlyActiveMissionSynchronization = a.OnlyActiveMissionSynchronization,
                    VersionNumber = a.VersionNumber,
                    isAlwaysOffline = a.isAlwaysOffline,
                    LastPublishedGlobalEventDate = a.LastPublishedGlobalEventDate,
                    LastClientNotificationDate = a.LastClientNotificationDate
                })
                .ToListAsync();

            foreach (var item in clients)
            {
                // The cast truncates: a date 2.9 days old gives 2, and a null date gives null.
                item.DaysSinceLastPublishedEvent = item.LastPublishedGlobalEventDate != null
                    ? ((int?)((DateTime.UtcNow - item.LastPublishedGlobalEventDate.Value).TotalDays))
                    : null;

                item.DaysSinceLastClientNotification = item.LastClientNotificationDate != null
                    ? ((int?)((DateTime.UtcNow - item.LastClientNotificationDate.Value).TotalDays))
                    : null;
            }

            return clients;
        }

        public async Task UpdateClientLastNotificationDate(string clientName, DateTime date)
        {
            // A set-based update that bypasses the repository and tracked entities; the date only
            // moves forward, so an older date than the stored one leaves the row unchanged, and an
            // unknown name updates nothing.
            await _dataContextProvider.Get().SynchronizationMasterClients
                .Where(c => c.Name == clientName && (c.LastClientNotificationDate == null || c.LastClientNotificationDate < date))
                .ExecuteUpdateAsync(setters =>
                    setters.SetProperty(c => c.LastClientNotificationDate, date));
        }

        /// <summary>
        /// Like the two updaters below, throws SynchronizationException for an unregistered name.
        /// </summary>
        public async Task UpdateClientVersionNumber(string clientName, string versionNumber)
        {
            var client = await GetSynchronizationClientByName(clientName);
            client.VersionNumber = versionNumber;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        public async Task UpdateClientLastSynchronizedEventId(string clientName, Guid? eventId)
        {
            var client = await GetSynchronizationClientByName(clientName);
            client.LastSynchronizedGlobalEventId = eventId;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        public async Task UpdateClientLastPublishedGlobalEventDate(string clientName, DateTime? date)
        {
            var client = await GetSynchronizationClientByName(clientName);
            client.LastPublishedGlobalEventDate = date;
            await _synchronizationClientRepository.UpdateAsync(client);
        }

        /// <summary>
        /// Lists only enabled missions of the client, reading each one's fields through the Mission
        /// navigation.
        /// </summary>
        public async Task<List<SynchronizationClientGridMissionContract>> GetSynchronizationClientsMissionsDataForGrid(Guid clientId)
        {
            return await _synchronizationClientMissionRepository.GetMany(a => a.SynchronizationClientId == clientId && a.ShouldSynchronize)
                .Select(a => new SynchronizationClientGridMissionContract
                {
                    Id = a.Mission.Id,
                    Keyword = a.Mission.AlarmKeyword,
                    YearId = a.Mission.YearId,
                    StartDate = a.Mission.StartDate
                })
                .ToListAsync();
        }

        /// <summary>
        /// Maps each client id to its name.
        /// </summary>
        public async Task<Dictionary<Guid, string>> GetSynchronizationClientsIdsDictionary()
        {
            return await _synchronizationClientRepository.GetAll()
                .ToDictionaryAsync(a => a.Id, a => a.Name);
        }

        /// <summary>
        /// Case-insensitive lookup shared by the updaters and readers above; throws
        /// SynchronizationException instead of returning null.
        /// </summary>
        private async Task<SynchronizationMasterClient> GetSynchronizationClientByName(string clientName)
        {
                var client = await _synchronizationClientRepository.GetFirstOrDefaultAsync(a => a.Name.ToLower() == clientName.ToLower());

                if (client == null)
                {
                    throw new SynchronizationException("Client " + clientName + " is not registered!");
                }

                return client;
        }

        /// <summary>
        /// Matches the client name case-insensitively together with the mission id, and returns the
        /// row's InitialQueueName.
        /// </summary>
        public async Task<string>? GetMissionInitialQueueName(string clientName, Guid missionId)
        {
            if (string.IsNullOrEmpty(clientName))
            {
                throw new ArgumentNullException(clientName);
            }

            var client = await _synchronizationClientMissionRepository.GetFirstOrDefaultAsync(
                a => a.SynchronizationClient.Name.ToLower() == clientName.ToLower() 
                && a.MissionId == missionId);
            return client.InitialQueueName;
        }

        /// <summary>
        /// Static, so one single-permit semaphore is shared by every instance of the manager.
        /// </summary>
        private static SemaphoreSlim updateStatesSemaphore = new SemaphoreSlim(1, 1);

        public Task TryUpdateManyMissionSynchronizationStates(string clientName, Dictionary<Guid, Guid?> state)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Passes straight through to the master event storage.
        /// </summary>
        public DateTime? GetLastGeneratedEventDate()
        {
            return _eventStorage.GetLastGeneratedEventDate();
        }
    }
}
