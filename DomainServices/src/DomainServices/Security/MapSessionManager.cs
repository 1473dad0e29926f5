/*
 * Keeps a process-wide, in-memory record of which users view or edit which maps, grouped by
 * mission id, and keeps other synchronization participants in step by emitting change events.
 * Local operations update the shared dictionary through ConcurrentDictionary.AddOrUpdate, change
 * the inner lists under one static lock, and then publish a MapSessionUpdateContract through
 * Publish_Change_Event. The FromEvent methods apply the same changes from received contracts
 * without publishing again. PublishMapSessionUpdateDictinaryEvent sends the whole dictionary, and
 * TryMergeMapSessionDictinary folds a received one in. Query methods read the lists under the same
 * lock, and the Try methods answer by checking the stored list after their change.
 */
using Contracts;
using Contracts.Maps;

using DomainModel.Entitites.Maps;

using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Security;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Helpers;

using Enums;

using Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Common.Enums.EntityEnums;

namespace DomainServices.Security
{
    /// <summary>
    /// Instances hold only injected services. All session data lives in static fields, so every
    /// instance in the process reads and writes the same dictionary.
    /// </summary>
    public class MapSessionManager : IMapSessionManager
    {
        /// <summary>
        /// Synchronization client name of this process, read from settings and then reused. New
        /// edits are tagged with it, and it is the routing header when publishing in a non-client
        /// role.
        /// </summary>
        private static string clientName;
        /// <summary>
        /// Maps a mission id to the users seen in that mission, each with the maps they view and
        /// edit. The dictionary makes adding and replacing keys atomic, but the lists inside are
        /// plain List instances changed in place, which is why every touch of them goes through
        /// missionMapUsersInfoLock.
        /// </summary>
        private static ConcurrentDictionary<Guid, List<UserMapAccessInfo>> missionMapUsersInfo = new ConcurrentDictionary<Guid, List<UserMapAccessInfo>>();
        /// <summary>
        /// Guards the users' lists and their map lists: AddOrUpdate may run update delegates for the
        /// same mission in parallel, and readers enumerate the lists while they are changed.
        /// </summary>
        private static readonly object missionMapUsersInfoLock = new object();
        private readonly IUserSessionManager userSessionManager;
        private readonly IEventEmitter eventPublisher;
        private readonly IRepository<Map> mapRepository;
        private readonly ISynchronizationSettingsService synchronizationSettingsService;

        public MapSessionManager(ISynchronizationSettingsService synchronizationSettingsService, IEventEmitter eventPublisher, IUserSessionManager userSessionManager, IRepository<Map> mapRepository)
        {
            this.synchronizationSettingsService = synchronizationSettingsService;
            this.eventPublisher = eventPublisher;
            this.userSessionManager = userSessionManager;
            this.mapRepository = mapRepository;
            // Because clientName is static, only an instance that finds it null or empty asks the
            // settings service, so normally this happens once per process.
            if (string.IsNullOrEmpty(clientName))
            {
                clientName = synchronizationSettingsService.GetSynchronizationClientInfo().ClientName;
            }
        }

        /// <summary>
        /// Returns a new list of the map ids the user views in the mission. An unknown mission or
        /// user gives an empty list, never null.
        /// </summary>
        public List<Guid> GetUserMapsInViewMode(Guid userId, Guid missionId)
        {
            // TryGetValue needs no lock; only reading the list contents does.
            if (missionMapUsersInfo.TryGetValue(missionId, out List<UserMapAccessInfo> currentList))
            {
                lock (missionMapUsersInfoLock)
                {
                    return currentList.FirstOrDefault(x => x.UserId == userId)?.ViewedMaps.Select(x => x.MapId).ToList() ?? new List<Guid>();
                }
            }
            return new List<Guid>();
        }

        /// <summary>
        /// The DTO is built inside the lock. An unknown mission or user returns null, which
        /// GetIsMapSupportingGeolocation passes on as a null flag.
        /// </summary>
        public UserMapAccessInfoDto GetUserAllMapsInfo(Guid userId, Guid missionId)
        {
            if (missionMapUsersInfo.TryGetValue(missionId, out List<UserMapAccessInfo> missionUsers))
            {
                lock (missionMapUsersInfoLock)
                {
                    var userInfo = missionUsers.FirstOrDefault(x => x.UserId == userId);
                    if (userInfo != null)
                    {
                        return new UserMapAccessInfoDto(userInfo);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Applies a viewer recorded elsewhere and does not publish. MissionId, UserId, SiteId and
        /// MapId must all have values, because .Value is read on each.
        /// </summary>
        public bool TrySetMapCurrentViewerIdFromEvent(MapSessionUpdateContract contract)
        {
            // When the mission is not yet known, it is added with this viewer already recorded.
            var existing = missionMapUsersInfo.AddOrUpdate(contract.MissionId.Value,
                (keyToUpdate) => new List<UserMapAccessInfo> { new UserMapAccessInfo(contract.UserId.Value, contract.SiteId.Value) { ViewedMaps = new List<SessionMapInfo>() { new SessionMapInfo(contract.MapId.Value, contract.IsMapSupportingGeolocation) } } },
                (keyToUpdate, currentList) =>
                {
                    // AddOrUpdate may run this delegate again if the key changes concurrently.
                    // Each step checks before adding, so a rerun adds nothing twice.
                    lock (missionMapUsersInfoLock)
                    {
                        // SingleOrDefault expects at most one entry per user. The setters and the
                        // merge add a user only when no entry for that user exists.
                        var userViewedMaps = currentList.SingleOrDefault(x => x.UserId == contract.UserId.Value);
                        if (userViewedMaps == null)
                        {
                            userViewedMaps = new UserMapAccessInfo(contract.UserId.Value, contract.SiteId.Value);
                            currentList.Add(userViewedMaps);
                        }
                        // The check keeps a map from being listed twice for one user, so repeating
                        // the same event leaves the list unchanged.
                        if (!userViewedMaps.HasViewedMap(contract.MapId.Value))
                        {
                            userViewedMaps.ViewedMaps.Add(new SessionMapInfo(contract.MapId.Value, contract.IsMapSupportingGeolocation));
                        }
                        return currentList;
                    }
                });
            // Both delegates return the list stored under the key, so this check sees the state
            // after the update. It is true when the user is now recorded as viewing the map.
            lock (missionMapUsersInfoLock)
            {
                return existing.Any(x => x.UserId == contract.UserId.Value && x.HasViewedMap(contract.MapId.Value));
            }
        }

        /// <summary>
        /// Local counterpart of TrySetMapCurrentViewerIdFromEvent: it makes the same change and
        /// then publishes SetMapCurrentViewer with the mission's full user list.
        /// Publish_Change_Event catches its own exceptions, so the result depends only on the local
        /// list.
        /// </summary>
        public async Task<bool> TrySetMapCurrentViewerId(Guid siteId, Guid missionId, Guid mapId, Guid userId, bool isMapSupportingGeolocation)
        {
           var missionUsers = missionMapUsersInfo.AddOrUpdate(missionId,
                (keyToUpdate) => new List<UserMapAccessInfo> { new UserMapAccessInfo(userId, siteId) { ViewedMaps = new List<SessionMapInfo>() { new SessionMapInfo(mapId, isMapSupportingGeolocation) } } },
                (keyToUpdate, currentList) =>
                {
                    lock (missionMapUsersInfoLock)
                    {
                        var userViewedMaps = currentList.SingleOrDefault(x => x.UserId == userId);
                        if (userViewedMaps == null)
                        {
                            userViewedMaps = new UserMapAccessInfo(userId, siteId);
                            currentList.Add(userViewedMaps);
                        }
                        if (!userViewedMaps.HasViewedMap(mapId))
                        {
                            userViewedMaps.ViewedMaps.Add(new SessionMapInfo(mapId, isMapSupportingGeolocation));
                        }
                        return currentList;
                    }
                });

            // Publishing comes after the change, so the contract's MissionUsers already holds the
            // new viewer.
            await Publish_Change_Event(siteId, MapSessionChangedTypeEnum.SetMapCurrentViewer, missionId, mapId, userId, null, missionUsers, isMapSupportingGeolocation);
            lock (missionMapUsersInfoLock)
            {
                return missionUsers.Any(x => x.UserId == userId && x.HasViewedMap(mapId));
            }
        }

        /// <summary>
        /// Removes mapId from every user's viewed maps in the mission. For an unknown mission,
        /// AddOrUpdate stores a new empty list; nothing is removed, but the method still publishes
        /// and returns true.
        /// </summary>
        public async Task<bool> TryClearMapCurrentViewers(Guid missionId, Guid mapId)
        {
            var missionUsers = missionMapUsersInfo.AddOrUpdate(missionId, new List<UserMapAccessInfo>(),
                (keyToUpdate, currentList) =>
                {
                    lock (missionMapUsersInfoLock)
                    {
                        // The lazy Where is enumerated by the foreach below while the lock is
                        // still held.
                        var usersViewingMap = currentList.Where(x => x.HasViewedMap(mapId));
                        foreach (var item in usersViewingMap)
                        {
                            item.RemoveViewedMap(mapId);
                        }

                        return currentList;
                    }
                });

            // siteId is passed as null, so Publish_Change_Event takes the site from the current
            // session.
            await Publish_Change_Event(null, MapSessionChangedTypeEnum.ClearMapCurrentViewers, missionId, mapId, null, null, missionUsers, false);
            lock (missionMapUsersInfoLock)
            {
                // True when no user in the mission still views the map.
                return !missionUsers.Any(x => x.HasViewedMap(mapId));
            }
        }

        /// <summary>
        /// Event-side version of TryClearMapCurrentViewers. It seeds an empty list for an unknown
        /// mission in the same way and does not publish.
        /// </summary>
        public bool TryClearMapCurrentViewersFromEvent(MapSessionUpdateContract contract)
        {
            var existing = missionMapUsersInfo.AddOrUpdate(contract.MissionId.Value, new List<UserMapAccessInfo>(),
               (keyToUpdate, currentList) =>
               {
                   lock (missionMapUsersInfoLock)
                   {
                       var usersViewingMap = currentList.Where(x => x.HasViewedMap(contract.MapId.Value));
                       foreach (var item in usersViewingMap)
                       {
                           item.RemoveViewedMap(contract.MapId.Value);
                       }

                       return currentList;
                   }
               });
            lock (missionMapUsersInfoLock)
            {
                return !existing.Any(x => x.HasViewedMap(contract.MapId.Value));
            }
        }

        /// <summary>
        /// Removes the map from one user's viewed maps. Example: if user U views map M in mission
        /// X, U no longer views M afterwards, ClearMapViewerId is published and the result is true.
        /// If U did not view M, nothing changes and the result is still true.
        /// </summary>
        public async Task<bool> TryClearMapCurrentViewerId(Guid missionId, Guid mapId, Guid userId)
        {
            var missionUsers = missionMapUsersInfo.AddOrUpdate(missionId, new List<UserMapAccessInfo>(),
                (keyToUpdate, currentList) =>
                {
                    lock (missionMapUsersInfoLock)
                    {
                        // The match uses both user and map, so a null result simply means there is
                        // nothing to remove.
                        var userViewedMaps = currentList.FirstOrDefault(x => x.UserId == userId && x.HasViewedMap(mapId));
                        userViewedMaps?.RemoveViewedMap(mapId);

                        return currentList;
                    }
                });

            await Publish_Change_Event(null, MapSessionChangedTypeEnum.ClearMapViewerId, missionId, mapId, userId, null, missionUsers, false);
            lock (missionMapUsersInfoLock)
            {
                return !missionUsers.Any(x => x.UserId == userId && x.HasViewedMap(mapId));
            }
        }

        /// <summary>
        /// Event-side version of TryClearMapCurrentViewerId, with the same seeding for unknown
        /// missions and no publishing.
        /// </summary>
        public bool TryClearMapCurrentViewerIdFromEvent(MapSessionUpdateContract contract)
        {
            var existing = missionMapUsersInfo.AddOrUpdate(contract.MissionId.Value, new List<UserMapAccessInfo>(),
             (keyToUpdate, currentList) =>
             {
                 lock (missionMapUsersInfoLock)
                 {
                     var userViewedMaps = currentList.FirstOrDefault(x => x.UserId == contract.UserId.Value && x.HasViewedMap(contract.MapId.Value));
                     userViewedMaps?.RemoveViewedMap(contract.MapId.Value);

                     return currentList;
                 }
             });
            lock (missionMapUsersInfoLock)
            {
                return !existing.Any(x => x.UserId == contract.UserId.Value && x.HasViewedMap(contract.MapId.Value));
            }
        }

        /// <summary>
        /// Returns only viewers from the given site. An unknown mission gives an empty list.
        /// </summary>
        public IList<Guid> GetAllMapViewers(Guid missionId, Guid mapId, Guid siteId)
        {
            if (!missionMapUsersInfo.TryGetValue(missionId, out List<UserMapAccessInfo> currentList))
            {
                return new List<Guid>();
            }
            lock (missionMapUsersInfoLock)
            {
                return currentList.Where(x => x.SiteId == siteId && x.HasViewedMap(mapId)).Select(x => x.UserId).ToList();
            }
        }

        /// <summary>
        /// Sends the entire dictionary rather than one change, as an UpdateDictinary contract that
        /// a receiver folds in with TryMergeMapSessionDictinary. Exceptions are caught here, so a
        /// failed send returns normally.
        /// </summary>
        public async Task PublishMapSessionUpdateDictinaryEvent(string destination)
        {
            try
            {
                // The site and client name on the contract come from the calling user's session.
                var currentUserSession = userSessionManager.GetCurrentUserSession().Result;
                var contract = new MapSessionUpdateContract()
                {
                    ClientName = currentUserSession.SynchronizationClientName,
                    SiteId = currentUserSession.SiteId,
                    ChangedType = MapSessionChangedTypeEnum.UpdateDictinary,
                    MissionMapUsersInfo = missionMapUsersInfo,
                };

                var changeevent = new BaseSynchronizationEvent(SynchronizationEventType.Session_MapSession_Changed, SynchronizationEventCategory.Session, contract, null, currentUserSession.SiteId);
                var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
                var exchange = "";
                var headers = new List<string>();
                // In the Client role the event goes to the to-clients session exchange, addressed
                // by the destination header. In any other role it goes to the to-master exchange,
                // with this process's clientName as the header.
                if (synchronizationRole == SynchronizationRoleEnum.Client)
                {
                    exchange = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                    headers.Add(destination);
                }
                else
                {
                    exchange = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                    headers.Add(clientName);
                }
                // The same header list is set on the event and also passed to EmitEvent.
                changeevent.Headers = headers;

                await eventPublisher.EmitEvent(changeevent, exchange, false, true, true, headers);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// A mission not held locally takes the received list object as it is. For a known mission,
        /// received users not yet present are appended, and users already present keep their local
        /// map lists. Example: local X holds [A] and received X holds [A, B]; the result is [A, B],
        /// with A's local maps.
        /// </summary>
        public void TryMergeMapSessionDictinary(MapSessionUpdateContract contract)
        {
            try
            {
                // If an exception interrupts the loop, missions merged before it stay merged and
                // the remaining missions are not merged.
                foreach (var item in contract.MissionMapUsersInfo)
                {
                    missionMapUsersInfo.AddOrUpdate(item.Key, (keyToUpdate) => item.Value,
                    (keyToUpdate, currentList) =>
                    {
                        lock (missionMapUsersInfoLock)
                        {
                            foreach (var userMapsInfo in item.Value)
                            {
                                if (!currentList.Any(x => x.UserId == userMapsInfo.UserId))
                                    currentList.Add(userMapsInfo);
                            }

                            return currentList;
                        }
                    });
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Returns every user, in any mission and any site, who edits mapId. The query is lazy, so
        /// both the dictionary walk and the filter run at ToList inside the lock.
        /// </summary>
        public List<Guid> GetMapEditors(Guid mapId)
        {
            var missionMapsUsers = missionMapUsersInfo.SelectMany(x => x.Value).Where(x => x.HasEditedMap(mapId));
            lock (missionMapUsersInfoLock)
            {
                return missionMapsUsers.Select(x => x.UserId).ToList();
            }
        }

        /// <summary>
        /// Needs a site on the current session, otherwise it throws UnauthorizedAccessException. It
        /// searches all missions for the first user of the caller's site who edits mapId and
        /// returns Existing with that user, or NotExisting.
        /// </summary>
        public async Task<DomainServices.Contracts.Security.MapCurrentUserContract> GetMapCurrentUser(Guid mapId)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            if (!currentUserSession.SiteId.HasValue)
            {
                throw new UnauthorizedAccessException();
            }
            UserMapAccessInfo currentMapUser;
            lock (missionMapUsersInfoLock)
            {
                currentMapUser = missionMapUsersInfo.SelectMany(x => x.Value)
                    .FirstOrDefault(x => x.SiteId == currentUserSession.SiteId.Value && x.HasEditedMap(mapId));
            }

            if (currentMapUser != null)
            {
                return DomainServices.Contracts.Security.MapCurrentUserContract.Existing(mapId, currentMapUser.UserId);
            }

            return DomainServices.Contracts.Security.MapCurrentUserContract.NotExisting(mapId);
        }

        /// <summary>
        /// Lists the mission's non-deleted maps that the caller's department may see and pairs each
        /// with the first editor from the caller's site. A map is visible if the department created
        /// it, if it is shared with other departments, or if the department is the mission's main
        /// one. Each map id appears once, as NotExisting when nobody edits it or the mission has no
        /// session entry.
        /// </summary>
        public async Task<IEnumerable<DomainServices.Contracts.Security.MapCurrentUserContract>> GetMissionMapsCurrentUsers(Guid missionId)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            if (!currentUserSession.SiteId.HasValue)
            {
                throw new UnauthorizedAccessException();
            }

            // The database query runs before any lock is taken; only the in-memory lookups run
            // under the lock.
            var missionMapIds = await mapRepository.GetMany(m => m.MissionId == missionId
                && !m.DeleteDate.HasValue
                    && (m.CreatorDepartmentId == currentUserSession.DepartmentStationId || m.IsAccessibleInOtherDepartments == true || m.Mission.MainDepartmentStationId == currentUserSession.DepartmentStationId)
                ).Select(m => m.Id).ToListAsync();

            if (!missionMapUsersInfo.TryGetValue(missionId, out var missionMapsCurrentUsers))
            {
                return missionMapIds
                       .Select(mapId => DomainServices.Contracts.Security.MapCurrentUserContract.NotExisting(mapId))
                       .ToList();
            }

            lock (missionMapUsersInfoLock)
            {
                // ToList inside the lock makes the per-map lookups run while the lock is held. A
                // lazy query returned from here would read the lists later without it.
                return missionMapIds
                       .Select(mapId =>
                       {
                           var currentMapUser = missionMapsCurrentUsers
                               .FirstOrDefault(x => x.SiteId == currentUserSession.SiteId.Value && x.HasEditedMap(mapId));
                           return currentMapUser != null
                               ? DomainServices.Contracts.Security.MapCurrentUserContract.Existing(mapId, currentMapUser.UserId)
                               : DomainServices.Contracts.Security.MapCurrentUserContract.NotExisting(mapId);
                       })
                       .ToList();
            }
        }

        /// <summary>
        /// Reports viewed maps, not edited ones, and applies no department filter. With a session
        /// entry for the mission, the result comes from the caller's site users, one Existing per
        /// viewed map, so a map viewed by two users appears twice. Without an entry, each
        /// non-deleted map appears once as NotExisting.
        /// </summary>
        public async Task<List<MapCurrentUserContract>> GetMissionMapsCurrentStreamUsers(Guid missionId)
        {
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            if (!currentUserSession.SiteId.HasValue)
                throw new UnauthorizedAccessException();

            var missionMapIds = await mapRepository
                .GetMany(m => m.MissionId == missionId && !m.DeleteDate.HasValue)
                .Select(m => m.Id)
                .ToListAsync();

            if (!missionMapUsersInfo.TryGetValue(missionId, out var missionMapsCurrentUsers))
            {
                return missionMapIds.Select(mapId => MapCurrentUserContract.NotExisting(mapId)).ToList();
            }

            var result = new List<MapCurrentUserContract>();

            // The query is lazy and is enumerated by the foreach under the lock.
            var userMapAccessInfos = missionMapsCurrentUsers
                .Where(x => x.SiteId == currentUserSession.SiteId.Value);
            lock (missionMapUsersInfoLock)
            {
                foreach (var item in userMapAccessInfos)
                {
                    result.AddRange(
                        item.ViewedMaps.Select(a => MapCurrentUserContract.Existing(a.MapId, item.UserId)));
                }
            }

            return result;

        }

        /// <summary>
        /// Gives editing of mapId to userId only when the map's current editor is previousUserId.
        /// If nobody edits M and previousUserId is null, userId becomes the editor. If A edits M
        /// and previousUserId is A, A loses M and userId gains it. If A edits M and previousUserId
        /// is B, nothing changes and the result is false unless userId already edits M.
        /// SetMapCurrentUser is published in every case.
        /// </summary>
        public async Task<bool> TrySetMapCurrentUserId(Guid siteId, Guid missionId, Guid mapId, Guid userId, Guid? previousUserId, bool isMapSupportingGeolocation)
        {

            // As in the viewer setters, a new mission key here is seeded with the editor already
            // in place, so the first editor of a mission is always recorded.
            var missionUsers = missionMapUsersInfo.AddOrUpdate(missionId, 
                (keyToUpdate) => new List<UserMapAccessInfo> { new UserMapAccessInfo(userId, siteId) { EditedMaps = new List<SessionMapInfo>() { new SessionMapInfo(mapId, isMapSupportingGeolocation, clientName) } } }, 
                (keyToUpdate, currentList) => {
                    lock (missionMapUsersInfoLock)
                    {
                        var mapCurrentEditor = currentList.FirstOrDefault(x => x.HasEditedMap(mapId));
                        // This is a lifted comparison: with no current editor the left side is
                        // null, which equals a null previousUserId, and that is how a free map is
                        // claimed.
                        if(mapCurrentEditor?.UserId == previousUserId)
                        {
                            // mapCurrentEditor is null when the map was free, and the ?. makes
                            // that a no-op.
                            mapCurrentEditor?.RemoveEditedMap(mapId);
                            var userEditedMaps = currentList.FirstOrDefault(x => x.UserId == userId);
                            if (userEditedMaps == null)
                            {
                                userEditedMaps = new UserMapAccessInfo { SiteId = siteId, UserId = userId };
                                currentList.Add(userEditedMaps);
                            }
                            if (!userEditedMaps.HasEditedMap(mapId))
                            {
                                // The edit is stamped with clientName, which GetEditedMaps filters
                                // on.
                                userEditedMaps.EditedMaps.Add(new SessionMapInfo(mapId, isMapSupportingGeolocation, clientName));
                            }
                        }
                        return currentList;
                    }
                });

            await Publish_Change_Event(siteId, MapSessionChangedTypeEnum.SetMapCurrentUser, missionId, mapId, userId, previousUserId,  missionUsers, isMapSupportingGeolocation);
            lock (missionMapUsersInfoLock)
            {
                return missionUsers.Any(x => x.UserId == userId && x.HasEditedMap(mapId));
            }
        }
        /// <summary>
        /// Event-side version of TrySetMapCurrentUserId. For an unknown mission, the contract's
        /// MissionUsers list itself becomes the stored list, adopting the sender's whole user list.
        /// For a known mission, an added edit carries the sender's ClientName.
        /// </summary>
        public bool TrySetMapCurrentUserIdFromEvent(MapSessionUpdateContract contract)
        {
            var existing = missionMapUsersInfo.AddOrUpdate(contract.MissionId.Value, (keyToUpdate) => contract.MissionUsers,
                 (keyToUpdate, currentList) => {
                     lock (missionMapUsersInfoLock)
                     {
                         var mapCurrentEditor = currentList.FirstOrDefault(x => x.HasEditedMap(contract.MapId.Value));
                         if (mapCurrentEditor?.UserId == contract.PreviousUserId)
                         {
                             mapCurrentEditor?.RemoveEditedMap(contract.MapId.Value);
                             var userEditedMaps = currentList.FirstOrDefault(x => x.UserId == contract.UserId.Value);
                             if (userEditedMaps == null)
                             {
                                 userEditedMaps = new UserMapAccessInfo { SiteId = contract.SiteId.Value, UserId = contract.UserId.Value };
                                 currentList.Add(userEditedMaps);
                             }
                             if (!userEditedMaps.HasEditedMap(contract.MapId.Value))
                             {
                                 userEditedMaps.EditedMaps.Add(new SessionMapInfo(contract.MapId.Value, contract.IsMapSupportingGeolocation, contract.ClientName));
                             }
                         }
                         return currentList;
                     }
                 });
            lock (missionMapUsersInfoLock)
            {
                return existing.Any(x => x.UserId == contract.UserId.Value && x.HasEditedMap(contract.MapId.Value));
            }
        }

        /// <summary>
        /// Builds and emits a Session_MapSession_Changed event for one change. A null siteId is
        /// replaced by the current session's site. In the Client role it targets the to-clients
        /// exchange with AllClientsString; otherwise it targets the to-master exchange with
        /// clientName. Any exception, including one from the session lookup, is caught here, so the
        /// calling Try method carries on.
        /// </summary>
        private async Task Publish_Change_Event(Guid? siteId, MapSessionChangedTypeEnum changeType, Guid? missionId, Guid? mapId, Guid? userId, Guid? previousUserId, List<UserMapAccessInfo> missionUsers, bool isMapSupportingGeolocation)
        {
            try
            {
                var currentUserSession = userSessionManager.GetCurrentUserSession().Result;
                if(!siteId.HasValue || !siteId.HasValue)
                {
                    siteId = currentUserSession.SiteId;
                }
                var contract = new MapSessionUpdateContract()
                {
                    ClientName = currentUserSession.SynchronizationClientName,
                    SiteId = siteId,
                    ChangedType = changeType,
                    MissionId = missionId,
                    MapId = mapId,
                    UserId = userId,
                    MissionUsers = missionUsers,
                    IsMapSupportingGeolocation = isMapSupportingGeolocation,
                    PreviousUserId = previousUserId
                };

                // The siteId after this fallback is used both in the contract and on the event.
                var changeevent = new BaseSynchronizationEvent(SynchronizationEventType.Session_MapSession_Changed, SynchronizationEventCategory.Session, contract, null, siteId);
                var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
                var exchange = "";
                var headers = new List<string>();
                if (synchronizationRole == SynchronizationRoleEnum.Client)
                {
                    exchange = SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName();
                    headers.Add(SynchronizationNamingHelper.AllClientsString);
                }
                else
                {
                    exchange = SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName();
                    headers.Add(clientName);
                }
                changeevent.Headers = headers;

                await eventPublisher.EmitEvent(changeevent, exchange, false, true, true, headers);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Releases whoever edits mapId in the mission found for siteId. The mission is located by
        /// a scan under the lock, and if no site user edits the map the method returns true without
        /// publishing.
        /// </summary>
        public async Task<bool> TryClearMapCurrentUserId(Guid siteId, Guid mapId)
        {
            Guid? mapMissionId;
            lock (missionMapUsersInfoLock)
            {
                mapMissionId = missionMapUsersInfo
                    .Where(x => x.Value.Any(v => v.SiteId == siteId && v.HasEditedMap(mapId)))
                    .Select(x => (Guid?)x.Key)
                    .FirstOrDefault();
            }

            if (mapMissionId == null)
            {
                return true;
            }

            var missionUsers = missionMapUsersInfo.AddOrUpdate(mapMissionId.Value, new List<UserMapAccessInfo>(),
                (keyToUpdate, currentList) =>
                {
                    lock (missionMapUsersInfoLock)
                    {
                        // Inside the update the editor is matched by map only, not by site.
                        var mapCurrentEditor = currentList.FirstOrDefault(x => x.HasEditedMap(mapId));
                        mapCurrentEditor?.RemoveEditedMap(mapId);
                        return currentList;
                    }
                });

            // missionId is sent as null, so receivers locate the mission themselves, as
            // TryClearMapCurrentUserIdFromEvent does by site and map.
            await Publish_Change_Event(siteId, MapSessionChangedTypeEnum.ClearMapCurrentUser, null, mapId, null, null, missionUsers, false);
            lock (missionMapUsersInfoLock)
            {
                return !missionUsers.Any(x => x.HasEditedMap(mapId));
            }
        }

        /// <summary>
        /// Works on every mission where a user of siteId views mapId. It publishes nothing, and
        /// every path returns true.
        /// </summary>
        public bool TryClearMapViewerCurrentUserId(Guid siteId, Guid mapId)
        {
            // The query is lazy and is evaluated by Count and again by the foreach, both under the
            // lock. The lock inside the delegate takes the same monitor the thread already holds,
            // which Monitor allows.
            var maps = missionMapUsersInfo
                   .Where(x => x.Value.Any(v => v.SiteId == siteId && v.HasViewedMap(mapId)))
                   .Select(x => (Guid?)x.Key);

            lock (missionMapUsersInfoLock)
            {
                if (maps.Count() == 0)
                {
                    return true;
                }

            
                foreach (var mapMissionId in maps)
                {
                    var missionUsers = missionMapUsersInfo.AddOrUpdate(mapMissionId.Value, new List<UserMapAccessInfo>(),
                     (keyToUpdate, currentList) =>
                     {
                         lock (missionMapUsersInfoLock)
                         {
                             var mapCurrentEditor = currentList.FirstOrDefault(x => x.HasViewedMap(mapId));
                             mapCurrentEditor?.RemoveViewedMap(mapId);
                             return currentList;
                         }
                     });
                
                }
            }

            return true;
        }

        /// <summary>
        /// Event-side version of both TryClearMapCurrentUserId overloads. The mission is found by
        /// site and map, and no match returns true.
        /// </summary>
        public bool TryClearMapCurrentUserIdFromEvent(MapSessionUpdateContract contract)
        {
            Guid? mapMissionId;
            lock (missionMapUsersInfoLock)
            {
                mapMissionId = missionMapUsersInfo
                    .Where(x => x.Value.Any(v => v.SiteId == contract.SiteId.Value && v.HasEditedMap(contract.MapId.Value)))
                    .Select(x => (Guid?)x.Key)
                    .FirstOrDefault();
            }

            if (mapMissionId == null)
            {
                return true;
            }

            // With PreviousUserId, only that user's edit is removed, matching the three-argument
            // overload. Without it, the first editor of the map loses it, matching the
            // two-argument overload.
            if (contract.PreviousUserId.HasValue)
            {
                var missionUsers = missionMapUsersInfo.AddOrUpdate(mapMissionId.Value, new List<UserMapAccessInfo>(),
               (keyToUpdate, currentList) =>
               {
                   lock (missionMapUsersInfoLock)
                   {
                       var userCurrentEditor = currentList.FirstOrDefault(x => x.UserId == contract.PreviousUserId.Value && x.HasEditedMap(contract.MapId.Value));
                       userCurrentEditor?.RemoveEditedMap(contract.MapId.Value);
                       return currentList;
                   }
               });
                lock (missionMapUsersInfoLock)
                {
                    return !missionUsers.Any(x => x.UserId == contract.PreviousUserId.Value && x.HasEditedMap(contract.MapId.Value));
                }
            }
            else
            {
                var missionUsers = missionMapUsersInfo.AddOrUpdate(mapMissionId.Value, new List<UserMapAccessInfo>(),
                    (keyToUpdate, currentList) =>
                    {
                        lock (missionMapUsersInfoLock)
                        {
                            var mapCurrentEditor = currentList.FirstOrDefault(x => x.HasEditedMap(contract.MapId.Value));
                            mapCurrentEditor?.RemoveEditedMap(contract.MapId.Value);
                            return currentList;
                        }
                    });
                lock (missionMapUsersInfoLock)
                {
                    return !missionUsers.Any(x => x.HasEditedMap(contract.MapId.Value));
                }
            }


        }

        /// <summary>
        /// Like the two-argument overload, but it removes only previousUserId's edit, so a map
        /// already passed to another user keeps its editor. The result is true when previousUserId
        /// no longer edits the map.
        /// </summary>
        public async Task<bool> TryClearMapCurrentUserId(Guid siteId, Guid mapId, Guid previousUserId)
        {
            Guid? mapMissionId;
            lock (missionMapUsersInfoLock)
            {
                mapMissionId = missionMapUsersInfo
                    .Where(x => x.Value.Any(v => v.SiteId == siteId && v.HasEditedMap(mapId)))
                    .Select(x => (Guid?)x.Key)
                    .FirstOrDefault();
            }

            if (mapMissionId == null)
            {
                return true;
            }

            var missionUsers = missionMapUsersInfo.AddOrUpdate(mapMissionId.Value, new List<UserMapAccessInfo>(),
                (keyToUpdate, currentList) =>
                {
                    lock (missionMapUsersInfoLock)
                    {
                        var mapCurrentEditor = currentList.FirstOrDefault(x => x.UserId == previousUserId && x.HasEditedMap(mapId));
                        mapCurrentEditor?.RemoveEditedMap(mapId);
                        return currentList;
                    }
                });
            // previousUserId is sent so that receivers take the PreviousUserId branch of
            // TryClearMapCurrentUserIdFromEvent.
            await Publish_Change_Event(siteId, MapSessionChangedTypeEnum.ClearMapCurrentUser, null, mapId, null, previousUserId, missionUsers, false);

            lock (missionMapUsersInfoLock)
            {
                return !missionUsers.Any(x => x.UserId == previousUserId && x.HasEditedMap(mapId));
            }
        }

        /// <summary>
        /// Returns edits by users of siteId that are stamped with this process's clientName. Edits
        /// merged in from other clients are left out. The lazy query runs at ToList under the lock.
        /// </summary>
        public IEnumerable<ExistingMapCurrentUserContract> GetEditedMaps(Guid siteId)
        {
            var missionMapsUsers = missionMapUsersInfo.SelectMany(x => x.Value).Where(x => x.SiteId == siteId);
            lock (missionMapUsersInfoLock)
            {
                return missionMapsUsers.SelectMany(missionMapsUser => missionMapsUser.EditedMaps.Where(m => m.SynchronizationClientName == clientName).
                                          Select(m => new ExistingMapCurrentUserContract(m.MapId, missionMapsUser.UserId))).ToList();
            }
        }

        /// <summary>
        /// Looks up the geolocation flag for the current session's user. It is null when that user,
        /// mission or map is not recorded.
        /// </summary>
        public async Task<bool?> CheckMapGeolocationSupportAsync(Guid missionId, Guid mapId)
        {
            var isMapSupportingGeolocation = GetIsMapSupportingGeolocation(missionId, mapId, (await userSessionManager.GetCurrentUserSession()).UserId);
            // Awaiting Task.FromResult just yields the value; the lookup itself is synchronous.
            return await Task.FromResult(isMapSupportingGeolocation);

        }

        public async Task<bool?> CheckMapGeolocationSupportAsync(Guid missionId, Guid mapId,  Guid userId)
        {
            var isMapSupportingGeolocation = GetIsMapSupportingGeolocation(missionId, mapId, userId);
            return await Task.FromResult(isMapSupportingGeolocation);
        }

        /// <summary>
        /// Returns null when the mission or user is not recorded, or when the map is absent from
        /// the user's combined list. Otherwise it returns the flag of the first entry for the map
        /// in AllMapsChronologicalOrder.
        /// </summary>
        private bool? GetIsMapSupportingGeolocation(Guid missionId, Guid mapId, Guid userId)
        {
            var userMapsInfo = GetUserAllMapsInfo(userId, missionId);
            return userMapsInfo?.AllMapsChronologicalOrder.FirstOrDefault(x => x.MapId == mapId)?.IsMapSupportingGeolocation;
        }

    }
}
