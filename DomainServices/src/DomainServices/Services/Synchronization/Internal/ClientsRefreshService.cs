/*
 * Refreshes synchronization clients that need an update. It picks clients by state and version,
 * and for each one with department changes or a pending upgrade it marks its database as updating
 * and rebinds its queues. It then re-emits catch-up global, landmark and document events and
 * reconciles which missions it synchronizes. Finally it emits mission-access and reset-database
 * events and marks the client up to date. Every event goes to the to-clients header exchange with
 * the client name as its only header, so it reaches just that client. Clients needing no full
 * resync are only marked up to date.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.Internal.Management;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.DepartmentStations;
using Interfaces.Synchronization.Creators;
using Common.Logging;
using Common.Enums.EntityEnums;
using DomainServices.Services.Synchronization.Helpers;
using Enums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DomainServices.Security.Sessions;
using Common;

namespace DomainServices.Services.Synchronization.Internal
{
    public class ClientsRefreshService : IClientsRefreshService
    {
        private readonly IEventEmitter eventEmitter;
        private readonly IGeneralDocumentArchiveSyncronizationEventCreator generalDocumentArchiveSyncronizationEventCreator;
        private readonly ILandmarkObjectSyncronizationEventCreator landmarkObjectSyncronizationEventCreator;
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<Mission> missionRepository;
        private readonly ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice;
        private readonly ISynchronizationMasterGlobalEventsGenerator synchronizationMasterGlobalEventsGenerator;
        private readonly ISynchronizationMasterMissionsSubservice synchronizationMasterMissionsSubservice;
        private readonly ISynchronizationStrategyService synchronizationStrategyService;
        private readonly ISynchronizationMasterClientsManager synchronizationMasterClientsManager;

        public ClientsRefreshService(IEventEmitter eventEmitter, ILogger logger, IGeneralDocumentArchiveSyncronizationEventCreator generalDocumentArchiveSyncronizationEventCreator, ILandmarkObjectSyncronizationEventCreator landmarkObjectSyncronizationEventCreator, IUserSessionManager userSessionManager, IRepository<Mission> missionRepository, ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice, ISynchronizationMasterGlobalEventsGenerator synchronizationMasterGlobalEventsGenerator, ISynchronizationMasterMissionsSubservice synchronizationMasterMissionsSubservice, ISynchronizationStrategyService synchronizationStrategyService, ISynchronizationMasterClientsManager synchronizationMasterClientsManager)
        {
            this.eventEmitter = eventEmitter;
            this.generalDocumentArchiveSyncronizationEventCreator = generalDocumentArchiveSyncronizationEventCreator;
            this.landmarkObjectSyncronizationEventCreator = landmarkObjectSyncronizationEventCreator;
            this.userSessionManager = userSessionManager;
            this.missionRepository = missionRepository;
            this.synchronizationMasterClientsSubservice = synchronizationMasterClientsSubservice;
            this.synchronizationMasterGlobalEventsGenerator = synchronizationMasterGlobalEventsGenerator;
            this.synchronizationMasterMissionsSubservice = synchronizationMasterMissionsSubservice;
            this.synchronizationStrategyService = synchronizationStrategyService;
            this.synchronizationMasterClientsManager = synchronizationMasterClientsManager;
        }
        public async Task ApplySynchronizationClientUpdateChanges()
        {
            // The version window is inclusive at both ends: with a minimum of 2.0 and a current
            // version of 2.5, a client reporting "2.3" or "2.5" qualifies, while "1.9" or a string
            // that Version.TryParse rejects is dropped.
            var min = ApplicationHelper.MinSyncVersion;
            var max = ApplicationHelper.VersionNumber;
            var clients = await synchronizationMasterClientsManager.GetSynchronizationClientsDataForGrid();
            // Active clients qualify, and inactive ones only when their state is Uninstalled.
            // DistinctBy keeps the first client for each name, in the order the grid data returns
            // them.
            var clientsToSynchronize = clients.Where(c =>
                (c.IsActive || (!c.IsActive && c.State == ClientDataBaseState.Uninstalled))
                && Version.TryParse(c.VersionNumber, out var v)
                && v >= min && v <= max
                && c.NeedUpdate)
                .DistinctBy(c => c.Name)
                .ToList();

            foreach (var client in clientsToSynchronize)
            {
                // This is true when the change log lists any added or removed department, despite
                // the variable name. A null log or null lists count as no change because of the ==
                // true comparison.
                bool removedDepartmentsOnUpdate = client.DepartmentChangeLog?.NewDepartments?.Any() == true || client.DepartmentChangeLog?.RemovedDepartments?.Any() == true;
                bool needFullGlobalSynchronization = removedDepartmentsOnUpdate;

                // An upgrade is pending only for an uninstalled client that is also flagged for
                // full synchronization.
                bool isUpgradePending = client.State == ClientDataBaseState.Uninstalled && client.FullSynchronization;

                // Without department changes or a pending upgrade, nothing is emitted and the
                // client's update flag is simply cleared.
                if(!needFullGlobalSynchronization && !isUpgradePending)
                {
                    await synchronizationMasterClientsManager.SetClientUpToDate(client.Name);
                    continue;
                }
                // The state is set to Update before any event goes out. An inactive client that
                // reached this point (an uninstalled one) is reactivated.
                await synchronizationMasterClientsManager.SetClientDBState(client.Name, ClientDataBaseState.Update);
                if (!client.IsActive) await synchronizationMasterClientsManager.ActiveClient(client.Name);
                //Bind Main Client Queues
                await synchronizationMasterClientsSubservice.BindClientSynchronizationMainQueues(client.Name, false);
                //Sincronizar datos iniciales del Cliente
                await SynchronizeInitialGlobalDataForClient(client.Name, client.DepartmentChangeLog);
                //Sincronizar Misiones para el Cliente
                var synchronizationClientChangesResult = await GetSynchronizationChangesForClient(client.Name);
                // Missions are enabled before any are disabled. The enable list is already ordered
                // so that missions without a parent come first.
                foreach (var missionId in synchronizationClientChangesResult.MissionsToEnableSynchronization)
                    await synchronizationMasterMissionsSubservice.SynchronizeMissionForClient(synchronizationClientChangesResult.ClientName, missionId);
                foreach (var missionId in synchronizationClientChangesResult.MissionsToDisableSynchronization)
                    await synchronizationMasterMissionsSubservice.DisableMissionSynchronizationForClient(synchronizationClientChangesResult.ClientName, missionId);

                //Emitir AccessQueue
                var currentSiteId = await userSessionManager.GetCurrentSiteIdAuthorized();
                var headerExchangeName = SynchronizationNamingHelper.GetToClientsHeaderExchangeName();
                // ELS missions are allowed when either AllowElsMissionSynchronization or
                // FullSynchronization is set. The department list comes from the client's current
                // departments, not from the change log.
                SynchronizationSetClientMissionAccessContract synchronizationSetClientMissionAccessContract = new(client.Name, client.UseDepartmentMissionAccess, client.Departments.Select(d => d.DepartmentId).ToList(), client.AllowElsMissionSynchronization || client.FullSynchronization, currentSiteId, client.isAlwaysOffline, client.OnlyActiveMissionSynchronization, client.FullSynchronization);
                // This event gets a fresh Guid in the position where the reset event below passes
                // null.
                var accessQueueSetDepartmentEvent = new DomainServices.Contracts.Synchronization.Events.BaseSynchronizationEvent(SynchronizationEventType.Synchronization_SetMissionAccess, SynchronizationEventCategory.Synchronization, synchronizationSetClientMissionAccessContract, Guid.NewGuid(), currentSiteId);
                accessQueueSetDepartmentEvent.Headers = new List<string>() { client.Name };
                // The header list holds only the client name, so the header exchange routes the
                // access settings to that client alone.
                await eventEmitter.EmitEvent(accessQueueSetDepartmentEvent, headerExchangeName, true, false, false, headers: accessQueueSetDepartmentEvent.Headers);

                // The reset request is emitted after the mission-access event, in that order, to
                // the same exchange and header.
                var resetDataBaseEvent = new DomainServices.Contracts.Synchronization.Events.BaseSynchronizationEvent(SynchronizationEventType.System_ResetDB, SynchronizationEventCategory.Synchronization, new Contracts.Synchronization.ResetClientDataBaseContract {ClientName = client.Name }, null, currentSiteId);
                resetDataBaseEvent.Headers = [client.Name];
                await eventEmitter.EmitEvent(resetDataBaseEvent, SynchronizationNamingHelper.GetToClientsHeaderExchangeName(), true, false, false, headers: resetDataBaseEvent.Headers);

                // The client is marked up to date only after every step above completes. An
                // exception earlier leaves its state at Update.
                await synchronizationMasterClientsManager.SetClientUpToDate(client.Name);
            }
        }

        /// <summary>
        /// Emits to one client, in order: document delete events, global events plus landmark
        /// events for removed departments, then landmark and document events since the client's
        /// last published date. It then stores the current UTC time as that date.
        /// </summary>
        private async Task SynchronizeInitialGlobalDataForClient(string clientName, DepartmentChangeLog departmentChangeLog)
        {
            // Despite the variable name, this value is a date. It is the starting point for both
            // the global event generation and the landmark and document queries below.
            var lastPublishedClientEventId = await synchronizationMasterClientsManager.GetLastPublishedEventDate(clientName);
            var events = await synchronizationMasterGlobalEventsGenerator.GenerateEvents(lastPublishedClientEventId);

            var docevents = new List<Contracts.Synchronization.Events.BaseSynchronizationEvent>();
            var headers = new List<string> { clientName};
            // The property pattern matches only a non-null list with at least one item. Landmark
            // events for those departments are created encrypted with no start date and are
            // appended to the global events, while document delete events are kept apart.
            if (departmentChangeLog?.RemovedDepartments is { Count: > 0 })
            {
                events.AddRange(await landmarkObjectSyncronizationEventCreator.CreateEvents(departmentChangeLog.RemovedDepartments ?? new List<Guid>(), encrypted: true, startDate: null));
                docevents.AddRange(await generalDocumentArchiveSyncronizationEventCreator.CreateDeleteEvents(departmentChangeLog.RemovedDepartments ?? new List<Guid>(), clientName));
            }

            // Document delete events are emitted before all the other events for this client.
            foreach (var ev in docevents)
            {
                // Every event shares the same header list instance, which holds only the client
                // name.
                ev.Headers = headers;
                await eventEmitter.EmitEvent(ev, SynchronizationNamingHelper.GetToClientsHeaderExchangeName(), true, false, false, headers: headers);
            }

            foreach (var synchronizationEvent in events)
            {
                synchronizationEvent.Headers = headers;
                await eventEmitter.EmitEvent(synchronizationEvent, SynchronizationNamingHelper.GetToClientsHeaderExchangeName(), true, false, false, headers: headers);
            }

            var client = await synchronizationMasterClientsManager.GetClientByName(clientName);
            Guid? siteId = events.FirstOrDefault()?.SiteId;


            // This overload takes the client name and last published date, so it yields landmark
            // events for the client's own scope since that date.
            var landMarkEvents = await landmarkObjectSyncronizationEventCreator.CreateEvents(clientName, lastPublishedClientEventId);
            foreach (var landMarkObject in landMarkEvents)
            {
                landMarkObject.Headers = headers;
                await eventEmitter.EmitEvent(landMarkObject, SynchronizationNamingHelper.GetToClientsHeaderExchangeName(), true, false, false, headers: headers);
            }

            var docEvents = await generalDocumentArchiveSyncronizationEventCreator.CreateEvents(clientName, lastPublishedClientEventId);
            foreach (var generalDocument in docEvents)
            {
                generalDocument.Headers = headers;
                await eventEmitter.EmitEvent(generalDocument, SynchronizationNamingHelper.GetToClientsHeaderExchangeName(), true, false, false, headers: headers);
            }

            // The timestamp is taken after all emits finish and saved with no mission id. It is
            // the client-level date read back at the start of the next run.
            var eventdate = DateTime.UtcNow;
            await synchronizationMasterClientsManager.UpdateLastPublishedEventDate(clientName, missionId: null, date: eventdate);
        }

        /// <summary>
        /// Compares the missions the strategy assigns to the client with those already
        /// synchronized. It returns the set differences, with the enable list ordered parents
        /// first.
        /// </summary>
        private async Task<SynchronizationClientChangesResult> GetSynchronizationChangesForClient(string clientName)
        {
            //Update: Sincronizar todas las misiones que el cliente no tiene
            var synchronizationClientMissionsChangesContract = new SynchronizationClientChangesResult { ClientName = clientName };
            var currentMissionsIdSynchronized = await this.synchronizationMasterClientsManager.GetMissionIdsSynchronizedForClient(clientName);
            // The desired set comes from whichever synchronization strategy the strategy service
            // currently returns.
            var missionsIds = await synchronizationStrategyService.GetSynchronizationStrategy().GetMissionsIdsForClient(clientName);

            // Enable holds the assigned minus the current missions. For example, current {A, B}
            // and assigned {B, C} give enable {C}.
            foreach (var missionId in missionsIds)            
                if (currentMissionsIdSynchronized.Contains(missionId) == false)
                    synchronizationClientMissionsChangesContract.MissionsToEnableSynchronization.Add(missionId);
            
            // Disable holds the current minus the assigned missions. The same example gives
            // disable {A}.
            foreach (var missionId in currentMissionsIdSynchronized)            
                if (missionsIds.Contains(missionId) == false)
                    synchronizationClientMissionsChangesContract.MissionsToDisableSynchronization.Add(missionId);
            

            // Missions are loaded only to read their parent ids for ordering.
            var missionsToEnable = this.missionRepository.GetMany(m =>
                        synchronizationClientMissionsChangesContract.MissionsToEnableSynchronization.Contains(m.Id));
            var missionsWithParent = missionsToEnable.Select(m => new
            {
                Id = m.Id,
                m.ParentMissionId,
            }).ToList();
            // OrderBy on a bool puts false before true, so missions with no parent come first.
            // Because the sort is stable, the repository order is kept within each group: [child
            // X, root Y] becomes [Y, X].
            var parentsFirst = missionsWithParent.OrderBy(m => m.ParentMissionId.HasValue);




            // The enable list is rebuilt from the repository results, so an id with no matching
            // mission row is dropped here.
            synchronizationClientMissionsChangesContract.MissionsToEnableSynchronization = parentsFirst.Select(m => m.Id).ToList();

            return synchronizationClientMissionsChangesContract;
        }
    }
}
