/*
 * Keeps user-session and role/mission dictionaries in a database-backed session manager and
 * announces session changes as synchronization events. Reads always go to the database. Writes
 * compare an operation's initial and final dictionaries and persist only when they differ or an
 * overwrite is forced. Batches of add, update and remove operations are first reduced to the
 * latest one per user, then applied in one call, and each contract that call returns is published.
 * Each publish picks its exchange and header by role: a master sends toward clients, and any other
 * role sends toward the master under its client name. The three last-sync timestamps and the
 * cached client name are static, so every instance reads and writes the same values.
 */
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Services;
using System.Collections;
using System.Collections.Concurrent;
using Contracts.Security;
using DomainServices.Services.Synchronization.Helpers;
using Common;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages
{
    /// <summary>
    /// Implements the session storage contract by reading from and persisting to the database
    /// session manager, then emitting events through the event emitter.
    /// </summary>
    public class RabbitSessionDataStorage : ISynchronizationSessionDataStorage
    {
        private readonly ISynchronizationSettingsService synchronizationSettingsService;
        private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
        private readonly IEventEmitter eventPublisher;
        private readonly IDbSessionManager dbStorage;

        /// <summary>
        /// Throttle window of 5 seconds used by ShouldUpdateTimestamp, so a changed dictionary
        /// moves its timestamp at most once per window unless an overwrite is forced.
        /// </summary>
        private static readonly TimeSpan SessionUpdateInterval = TimeSpan.FromMilliseconds(5000);
        /// <summary>
        /// Each dictionary kind has its own static last-sync time, shared by all instances and set
        /// from UtcNow.
        /// </summary>
        private static DateTime? lastSiteSessionSynchronizationDate;
        private static DateTime? lastUserMissionSessionSynchronizationDate;
        private static DateTime? lastMobileUserMissionSessionSynchronizationDate;
        /// <summary>
        /// Cached once for the whole process and used as the routing header whenever this node
        /// publishes toward the master.
        /// </summary>
        private static string clientName;
        private static bool isClientNameInitialized;

        public RabbitSessionDataStorage(
            ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
            ISynchronizationSettingsService synchronizationSettingsService,
            IEventEmitter eventPublisher,
            IDbSessionManager dbStorage)
        {
            this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.eventPublisher = eventPublisher;
            this.dbStorage = dbStorage;
            // Only the first constructed instance reads the client name from settings; later
            // instances reuse the static value.
            if (!isClientNameInitialized)
            {
                clientName = synchronizationSettingsService.GetSynchronizationClientInfo().ClientName;
                isClientNameInitialized = true;
            }
        }

        /// <summary>
        /// A case matches only when both the enum value and the exact TDictionary type fit; a
        /// matching enum with another dictionary type falls through to default and throws
        /// ArgumentOutOfRangeException. Nothing is cached, so each call goes to the database.
        /// </summary>
        public async Task<TDictionary> AddOrGetDictionary<TDictionary>(ESessionDictionaryType type)
            where TDictionary : class, IDictionary, new()
        {
            switch (type)
            {
                case ESessionDictionaryType.UserSessionDictionary when typeof(TDictionary) == typeof(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>):
                    {
                        // Always fetch from database to ensure fresh state
                        var sessions = await dbStorage.GetAllSessionsAsync();
                        // The as cast yields null rather than throwing if the object returned by
                        // the manager is not a TDictionary.
                        return sessions as TDictionary;
                    }
                // This case and the mobile case accept the same dictionary type, so only the enum
                // value decides which database read runs.
                case ESessionDictionaryType.UserRolesAndMissionsDictionary when typeof(TDictionary) == typeof(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>):
                    {
                        // Always fetch from database to ensure fresh state
                        var roles = await dbStorage.GetAllRolesAsync();
                        return roles as TDictionary;
                    }
                case ESessionDictionaryType.MobileUserRolesAndMissionsDictionary when typeof(TDictionary) == typeof(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>):
                    {
                        // Always fetch from database to ensure fresh state
                        var mobileRoles = await dbStorage.GetAllMobileRolesAsync();
                        return mobileRoles as TDictionary;
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), $"Unsupported dictionary type: {type}");
            }
        }

        /// <summary>
        /// Takes the operation's starting snapshot and its current instance, detects changes for
        /// the given dictionary kind, advances that kind's timestamp, and writes the final
        /// dictionary when it changed or forceOverwrite is set.
        /// </summary>
        public async Task ApplySharedDataOperations<TDictionary>(SynchronizationSessionOperation<TDictionary> operation, bool forceOverwrite)
            where TDictionary : class, IDictionary, new()
        {
            var initialInstance = await operation.GetInitialInstance();
            var finalInstance = await operation.GetInstance();

            switch (operation.SessionType)
            {
                // Both instances must have the expected runtime type; if either is null or of
                // another type, the pattern fails and the default branch throws.
                case ESessionDictionaryType.UserSessionDictionary when initialInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> initialUserSessions
                    && finalInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> finalUserSessions:
                    {
                        var changed = SynchronizationSessionHelper.CompareSiteSessionsDictionaries(initialUserSessions, finalUserSessions);
                        // ShouldUpdateTimestamp already sets the timestamp through ref on the
                        // throttled path, so this assignment restamps it with a slightly later
                        // UtcNow. On the forced path this assignment is the only one.
                        if (ShouldUpdateTimestamp(ref lastSiteSessionSynchronizationDate, forceOverwrite, changed))
                        {
                            lastSiteSessionSynchronizationDate = DateTime.UtcNow;
                        }
                        // Persisting does not depend on the throttle, so a change made inside the
                        // 5-second window is still written even though its timestamp is not moved.
                        if (changed || forceOverwrite)
                        {
                            await dbStorage.PersistSessionDictionaryToDb(finalUserSessions);
                        }
                    }
                    break;
                // Same steps as the session case, using the roles-and-missions comparison and
                // timestamp.
                case ESessionDictionaryType.UserRolesAndMissionsDictionary when initialInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> initialRolesAndMissions
                    && finalInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> finalRolesAndMissions:
                    {
                        var changed = SynchronizationSessionHelper.CompareUserRolesAndMissionsStatusDictionary(initialRolesAndMissions, finalRolesAndMissions);
                        if (ShouldUpdateTimestamp(ref lastUserMissionSessionSynchronizationDate, forceOverwrite, changed))
                        {
                            lastUserMissionSessionSynchronizationDate = DateTime.UtcNow;
                        }
                        if (changed || forceOverwrite)
                        {
                            await dbStorage.PersistRolesDictionaryToDb(finalRolesAndMissions);
                        }
                    }
                    break;
                // Mobile roles use the same comparer as desktop roles but keep a separate
                // timestamp and persistence call.
                case ESessionDictionaryType.MobileUserRolesAndMissionsDictionary when initialInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> initialMobileRolesAndMissions
                    && finalInstance is ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> finalMobileRolesAndMissions:
                    {
                        var changed = SynchronizationSessionHelper.CompareUserRolesAndMissionsStatusDictionary(initialMobileRolesAndMissions, finalMobileRolesAndMissions);
                        if (ShouldUpdateTimestamp(ref lastMobileUserMissionSessionSynchronizationDate, forceOverwrite, changed))
                        {
                            lastMobileUserMissionSessionSynchronizationDate = DateTime.UtcNow;
                        }
                        if (changed || forceOverwrite)
                        {
                            await dbStorage.PersistMobileRolesDictionaryToDb(finalMobileRolesAndMissions);
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(operation.SessionType), $"Unsupported session dictionary type: {operation.SessionType}");
            }
        }

        /// <summary>
        /// Reduces the batch to at most one operation of each kind per user, skips all work when
        /// nothing remains unless forced, applies everything for the site in one database call,
        /// then publishes one event for each returned contract.
        /// </summary>
        public async Task ApplyUserSessionDataOperations(UserSessionDataOperationsDto userSessionDataOperationsDto, bool forceOverwrite = false)
        {
            // Removes are keyed by OperationData itself, which is compared with an add's UserId
            // below. Only the latest remove per key is kept; for removes at t=1 and t=4, the one
            // at t=4 survives.
            var removeOperationsToApply = userSessionDataOperationsDto.RemoveOperations
                .GroupBy(x => x.OperationData)
                .Select(g => g.OrderBy(x => x.OperationDate).Last())
                .ToList();
            // Keeps only the newest update per user; older updates for that user are discarded.
            var updateOperationsToApply = userSessionDataOperationsDto.UpdateOperations
                .GroupBy(x => x.OperationData.UserId)
                .Select(g => g.OrderBy(x => x.OperationDate).Last())
                .ToList();
            // An add is dropped when a remove for the same user is strictly later. An add at t=3
            // with a remove at t=5 is dropped, while an add and a remove both at t=5 keep the add.
            // Testing only the latest remove per user is enough, because it carries the greatest
            // date.
            var addOperationsToApply = userSessionDataOperationsDto.AddOperations
                .Where(addOp => !removeOperationsToApply.Any(rem => rem.OperationData == addOp.OperationData.UserId && rem.OperationDate > addOp.OperationDate))
                .GroupBy(x => x.OperationData.UserId)
                .Select(g => g.OrderBy(x => x.OperationDate).Last())
                .ToList();

            // When all three lists are empty and no overwrite is forced, the method returns
            // without touching the database or the timestamp. A forced call with empty lists still
            // runs ApplyTransactions.
            var anyChanges = (removeOperationsToApply.Any() || addOperationsToApply.Any()) || updateOperationsToApply.Any();
            if (!forceOverwrite && !anyChanges)
                return;
            // Captured before the database call, so the timestamp reflects when applying began,
            // not when it finished.
            var now = DateTime.UtcNow;
            // Persist in database using the appropriate manager
            var eventsContracts = await dbStorage.ApplyTransactions(userSessionDataOperationsDto.SiteId, removeOperationsToApply, updateOperationsToApply, addOperationsToApply);
            lastSiteSessionSynchronizationDate = now;
            foreach (var contract in eventsContracts)
            {
                // Failures are caught inside the publish method, so one failed event does not stop
                // the rest of the loop.
                await PublishMissionAktionEvent(contract);
            }
        }

        /// <summary>
        /// A forced call returns true without touching lastSync, and an unchanged dictionary
        /// returns false. A change returns true and moves lastSync only if there was no previous
        /// sync or more than 5 seconds have passed. With lastSync at 0 s, a change at 3 s gives
        /// false, and one at 6 s gives true and sets lastSync to 6 s. Exactly 5 s gives false
        /// because the comparison is strict.
        /// </summary>
        private static bool ShouldUpdateTimestamp(ref DateTime? lastSync, bool forceOverwrite, bool dictionariesChanged)
        {
            if (forceOverwrite)
                return true;
            if (!dictionariesChanged)
                return false;
            var now = DateTime.UtcNow;
            if (lastSync == null || now - (DateTime)lastSync > SessionUpdateInterval)
            {
                lastSync = now;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a session-changed event from a mission action and routes it by role. Any
        /// exception from the lookup or the emit is caught and discarded, so callers never see a
        /// failure.
        /// </summary>
        public async Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract)
        {
            try
            {
                // Nothing is published when this runs inside a synchronization handler scope.
                if (!synchronizationHandlerScopeProvider.CheckIfInHandlerScope())
                {
                    List<string> headers = new List<string>();
                    string exchange = "";
                    var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
                    // A close-mission action is sent without session data, and on a master it may
                    // target a single Destination instead of all clients.
                    if (missionAktionEventContract.Type == ActionTypeEnum.CloseMission)
                    {
                        // we need to make sure no events are rerouted to stop cycle making sure to check if the message comes from the handlers
                        var contract = new UserSessionChangedContract(null, missionAktionEventContract);
                        var changeEvent = new BaseSynchronizationEvent(SynchronizationEventType.Session_UserSession_Changed, SynchronizationEventCategory.Session, contract, null, missionAktionEventContract.SiteId);

                        if (synchronizationRole == SynchronizationRoleEnum.Master)
                        {
                            exchange =
                                SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                            // An empty or null Destination falls back to the all-clients header.
                            headers.Add(!string.IsNullOrEmpty(missionAktionEventContract.Destination)
                                ? missionAktionEventContract.Destination
                                : SynchronizationNamingHelper.AllClientsString);
                        }
                        else
                        {
                            exchange =
                                SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                            headers.Add(clientName);
                        }

                        changeEvent.Headers = headers;
                        await eventPublisher.EmitEvent(changeEvent, exchange, false, true, true, headers);
                        return;
                    }
                    // For other action types the user's current session is loaded for the site; if
                    // the site dictionary or the user entry is missing, nothing is published.
                    UserSessionData sessionData = null;
                    var sessionDict = await dbStorage.GetSiteSessionsAsync(missionAktionEventContract.SiteId);
                    sessionDict?.TryGetValue(missionAktionEventContract.UserId, out sessionData);
                    if (sessionData != null)
                    {
                        var contractWithSession = new UserSessionChangedContract(sessionData, missionAktionEventContract);
                        var changeEventWithSession = new BaseSynchronizationEvent(SynchronizationEventType.Session_UserSession_Changed, SynchronizationEventCategory.Session, contractWithSession, null, missionAktionEventContract.SiteId);
                        // Unlike the close-mission path, a master always broadcasts this event to
                        // all clients here.
                        if (synchronizationRole == SynchronizationRoleEnum.Master)
                        {
                            exchange =
                                SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                            headers.Add(SynchronizationNamingHelper.AllClientsString);
                        }
                        else
                        {
                            exchange =
                                SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                            headers.Add(clientName);
                        }
                        changeEventWithSession.Headers = headers;
                        await eventPublisher.EmitEvent(changeEventWithSession, exchange, false, true, true, headers);
                        // Only this path moves the site-session timestamp; the close-mission path
                        // returns without doing so.
                        lastSiteSessionSynchronizationDate = DateTime.UtcNow;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Announces this node's session state for a site, stamped with the current UTC time and
        /// the application version number.
        /// </summary>
        public async Task PublishSessionEvent(Guid siteId, string client)
        {
            try
            {
                var syncSessionData = new UserSessionUpdateContract
                {
                    SiteId = siteId,
                    ClientName = client,
                    StartDate = DateTime.UtcNow,
                    VersionNumber = ApplicationHelper.VersionNumber.ToString()
                };
           
                var changeEvent = new BaseSynchronizationEvent(SynchronizationEventType.Session_UserSession_Update,
                    SynchronizationEventCategory.Session, syncSessionData, null, siteId);

                var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
                List<string> headers = new List<string>();
                string queueName;
                // Unlike the other publish methods, a role that is neither Master nor Client
                // publishes nothing here.
                if (synchronizationRole == SynchronizationRoleEnum.Master)
                {
                    queueName = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                    headers.Add(SynchronizationNamingHelper.AllClientsString);
                }
                else if (synchronizationRole == SynchronizationRoleEnum.Client)
                {
                    queueName = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                    // The header is the client parameter passed in, not the cached static client
                    // name.
                    headers.Add(client);
                }
                else
                {
                    return;
                }
                changeEvent.Headers = headers;
                await eventPublisher.EmitEvent(changeEvent, queueName, false, true, true, headers);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends a role-permission change, filling in a missing site id from the session data
        /// before building the event.
        /// </summary>
        public async Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract)
        {
            try
            {
                // A non-empty contract SiteId is kept; an empty one is replaced by
                // SessionData.SiteId when that has a value, and is otherwise left as it is.
                if (contract.SessionData.SiteId.HasValue)
                {
                    contract.SiteId = contract.SiteId != Guid.Empty ? contract.SiteId : contract.SessionData.SiteId.Value;
                }
                var changeEvent = new BaseSynchronizationEvent(SynchronizationEventType.Session_UserRolePermission_Changed, SynchronizationEventCategory.Session, contract, null, contract.SiteId);
                var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
                var exchange = string.Empty;
                var headers = new List<string>();
                if (synchronizationRole == SynchronizationRoleEnum.Master)
                {
                    exchange = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                    headers.Add(SynchronizationNamingHelper.AllClientsString);
                }
                else
                {
                    exchange = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                    headers.Add(clientName);
                }
                // The emit and the timestamp update run only when the naming helper returned a
                // non-empty exchange name.
                if (!string.IsNullOrEmpty(exchange))
                {
                    changeEvent.Headers = headers;
                    await eventPublisher.EmitEvent(changeEvent, exchange, false, true, true, headers);
                    lastSiteSessionSynchronizationDate = DateTime.UtcNow;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends a role-readiness change using the same role-based routing, and moves the
        /// site-session timestamp after a successful emit.
        /// </summary>
        public async Task PublishUserRoleReadinessChangeEvent(Guid siteId, RoleReadinessChangedEvent roleEvent)
        {
            try
            {
                var changeEvent = new BaseSynchronizationEvent(SynchronizationEventType.Session_UserRoleReadiness_Changed, SynchronizationEventCategory.Session, roleEvent, null, siteId);
                var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
                var headers = new List<string>();
                var exchange = string.Empty;
                if (synchronizationRole == SynchronizationRoleEnum.Master)
                {
                    exchange = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                    headers.Add(SynchronizationNamingHelper.AllClientsString);
                }
                else
                {
                    exchange = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                    headers.Add(clientName);
                }
                changeEvent.Headers = headers;
                await eventPublisher.EmitEvent(changeEvent, exchange, false, true, true, headers);
                lastSiteSessionSynchronizationDate = DateTime.UtcNow;
            }
            catch
            {
            }
        }

    }
}
