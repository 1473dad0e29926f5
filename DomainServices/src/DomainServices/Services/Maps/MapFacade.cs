/*
 * Coordinates the map lifecycle within a mission: creating, renaming, deleting and restoring maps,
 * reporting each map's status and the caller's permissions, revoking edit or view sessions, and
 * exposing predefined, hydrant, grid and offline layer data. Most public methods first ask the
 * user map permissions service and throw ForbiddenOperationException on refusal, then read or
 * write through the map subservice. Live session state (who edits or views a map) comes from the
 * map session manager. In-memory map state is handled by the map state facade. Mutations that
 * change the list of maps end with a map-list-changed notification for the mission, and most also
 * publish a synchronization event.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Contracts.Maps;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Maps;
using DomainModel.Security;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.MapSettings;
using DomainServices.Contracts.Maps.MissionMapLayers;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Maps;
using DomainServices.Dto.Maps.State;
using DomainServices.Dto.Security;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DomainServices.Services.Maps
{
    /// <summary>
    /// Facade over the map subservices; it holds no state of its own beyond the injected
    /// collaborators, so every call works only through them.
    /// </summary>
    internal class MapFacade : IMapFacade
    {
        /// <summary>
        /// Grants and releases exclusive write access to a map; used when adding predefined layers
        /// and when revoking edit sessions.
        /// </summary>
        private readonly IMapWriteAccessManager mapWriteAccessManager;
        private readonly IMapSubservice mapSubservice;
        private readonly IMapStateFacade mapStateFacade;
        private readonly IUserMapPermissionsService userMapPermissionsService;
        private readonly IUserSessionManager userSessionManager;
        private readonly IMapNamingSubservice mapNamingSubservice;
        /// <summary>
        /// Source of which user currently edits or views each map, queried by mission, by map or by
        /// user.
        /// </summary>
        private readonly IMapSessionManager mapSessionManager;
        private readonly IUserService userService;
        private readonly IMissionMapClientNotifier missionMapClientNotifier;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly ISecurityContextProvider securityContextProvider;
        /// <summary>
        /// Publishes create, rename and delete events so that other sites can replay the same
        /// change.
        /// </summary>
        private readonly IMapSynchronizationSubservice mapSynchronizationSubservice;
        /// <summary>
        /// Supplies the shared data context scope that the create, rename and delete operations run
        /// inside.
        /// </summary>
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMapEditingFacade mapEditingFacade;
        private readonly IMapEventFacade mapEventFacade;
        private readonly IMapSettingService mapSettingsService;
        private readonly IMapPredefinedLayerGroupService mapPredefinedLayerGroupService;
        public MapFacade(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMapWriteAccessManager mapWriteAccessManager,
            IMapSubservice mapSubservice,
            IMapStateFacade mapStateFacade,
            IUserMapPermissionsService userMapPermissionsService,
            IUserSessionManager userSessionManager,
            IMapNamingSubservice mapNamingSubservice,
            IMapSessionManager mapSessionManager,
            IUserService userService,
            IMissionMapClientNotifier missionMapClientNotifier,
            ISiteSettingsProvider siteSettingsProvider,
            ISecurityContextProvider securityContextProvider,
            IMapSynchronizationSubservice mapSynchronizationSubservice,
            IMapEditingFacade mapEditingFacade,
            IMapEventFacade mapEventFacade,
            IMapSettingService mapSettingsService,
            IMapPredefinedLayerGroupService mapPredefinedLayerGroupService)
        {
            this.mapWriteAccessManager = mapWriteAccessManager;
            this.mapSubservice = mapSubservice;
            this.mapStateFacade = mapStateFacade;
            this.userMapPermissionsService = userMapPermissionsService;
            this.userSessionManager = userSessionManager;
            this.mapNamingSubservice = mapNamingSubservice;
            this.mapSessionManager = mapSessionManager;
            this.userService = userService;
            this.missionMapClientNotifier = missionMapClientNotifier;
            this.siteSettingsProvider = siteSettingsProvider;
            this.securityContextProvider = securityContextProvider;
            this.mapSynchronizationSubservice = mapSynchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
            this.mapEditingFacade = mapEditingFacade;
            this.mapEventFacade = mapEventFacade;
            this.mapSettingsService = mapSettingsService;
            this.mapPredefinedLayerGroupService = mapPredefinedLayerGroupService;
        }

        public async Task<CreateMapResultContract> CreateMapAsync(CreateMapContract contract,
            bool shouldEmitEvent = true,
            bool isFromSynchronization = false,
            Guid? mapId = null,
            DateTime? dateCreated = null,
            Guid? basemapId = null)
        {
            // The shared scope spans validation, creation and layer setup, so all of these steps
            // use one data context.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // Throws on a null contract, missing create permission or exceeded map count, and
                // may replace the contract's Name with an adjusted unique name before anything is
                // stored.
                contract = await ValidateCreateMapContractAsync(contract, isFromSynchronization, dateCreated);

                // mapId and dateCreated are forwarded so that a caller can reproduce a map with a
                // known identity and creation time; when null, the subservice chooses them.
                var mapInformation = await mapSubservice.CreateMapAsync(new MapDto(contract), mapId, dateCreated);

                // The event carries the possibly adjusted name inside the contract, the stored id
                // and creation date, and the caller's authorized site id.
                if (shouldEmitEvent)
                    await mapSynchronizationSubservice.PublishCreateMapEvent(contract, mapInformation.MapId,
                                                        mapInformation.DateCreated,
                                                        await userSessionManager.GetCurrentSiteIdAuthorized());

                // Each requested layer becomes an Add event through the map event facade; a null
                // layer list adds nothing.
                await CreateMapLayers(mapInformation.MapId, contract.LayersContracts);
                // An empty or null BaseMapJsonData yields a base map layer with "{}" as data,
                // otherwise the supplied JSON is used; either way the returned layer id (basemapId
                // when given, else a new Guid) is reported back to the caller.
                var createdBasemapId = string.IsNullOrEmpty(contract.BaseMapJsonData) ? AddDefaultBaseMapLayer(mapInformation.MapId, basemapId)
                    : AddCustomBaseMapLayer(mapInformation.MapId, contract.BaseMapJsonData, basemapId);
                await AddDefaultFavouriteBasemapsAsync(mapInformation.MapId);
                // A map created by synchronization gets no default object layer here.
                if(!isFromSynchronization)
                {
                    AddDefaultObjectLayer(mapInformation.MapId);
                }

                // MissionId was already dereferenced during validation, so a null mission would
                // have thrown there before reaching this point.
                await missionMapClientNotifier.SendMapListChanged(contract.MissionId!.Value);

                return new CreateMapResultContract(true, mapInformation.MapId.ToString(), createdBasemapId);
            }
        }

        /// <summary>
        /// Stores a map built directly from the initial map contract, with no permission, naming or
        /// count checks and no events or notifications; the result echoes the contract's Name and
        /// Id with an empty fourth value.
        /// </summary>
        public async Task<CreateMapResultContract> CreateMapAsync(global::Contracts.Maps.AddEditInitialMapContract contract)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                await mapSubservice.AddMapAsync(contract.ToEntity());
            }

            return new CreateMapResultContract(true, contract.Name, contract.Id, "");
        }

        public async Task<OperationResultContract> UpdateMapNamesAsync(UpdateMapNamesContract contract,
            DateTime? dateModified = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The null check runs inside the scope, so the scope is created even when the
                // contract is null.
                if (contract == null)
                {
                    throw new ArgumentNullException(nameof(contract));
                }

                // Holds the site of the last map checked in the first loop; that single value is
                // then used for every published rename event.
                Guid? siteId = null;

                var canUpdateAll = true;

                // First pass only checks: every map must be editable by the caller and belong to
                // contract.MissionId. The loop stops at the first failure, so one bad entry among
                // three means none are renamed.
                foreach (var mapProperties in contract.MapNames)
                {
                    var map = await mapSubservice.GetMapPropertiesAsync(mapProperties.MapId, false);
                    var canBeEdited = await userMapPermissionsService.CanEditMapAsync(mapProperties.MapId);
                    var isInMission = map.MissionId == contract.MissionId;
                    siteId = map.SiteId;
                    if (!canBeEdited || !isInMission)
                    {
                        canUpdateAll = false;
                        break;
                    }
                }

                // Returning here means nothing was written and no notification was sent.
                if (!canUpdateAll)
                {
                    return new OperationResultContract(false, "");
                }

                // One timestamp is shared by all renamed maps, for example three maps renamed in
                // one call all get the same DateModified.
                var dateModifiedValue = dateModified ?? DateTime.UtcNow;
                foreach (var mapNameContract in contract.MapNames)
                {
                    await mapSubservice.UpdateMapPropertiesAsync(new UpdateMapPropertiesDto
                    {
                        MapId = mapNameContract.MapId,
                        Name = mapNameContract.Name,
                        DateModified = dateModifiedValue
                    });

                    // No event is published when the first loop saw no maps; an empty MapNames
                    // list therefore updates nothing but still notifies the mission and returns
                    // success.
                    if (siteId.HasValue)
                        await mapSynchronizationSubservice.PublishEditNameMapEvent(contract, mapNameContract.MapId, dateModifiedValue, siteId.Value);
                }
                await missionMapClientNotifier.SendMapListChanged(contract.MissionId);

                return new OperationResultContract(true, "");
            }
        }

        public async Task<OperationResultContract> DeleteMapAsync(Guid mapId, DateTime? dateDeleted = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                var currentsession = await userSessionManager.GetCurrentUserSession();
                var currentUserId = currentsession.UserId;

                var mapCurrentUser = await mapSessionManager.GetMapCurrentUser(mapId);
                // Deletion is allowed when an explicit deletion date is supplied, or when the
                // caller is the map's current user. Example: a map edited by user A can be deleted
                // by A with no date, but not by user B.
                var canBeDeleted = (dateDeleted.HasValue) || (mapCurrentUser.HasCurrentUser && mapCurrentUser is ExistingMapCurrentUserContract existingUser && existingUser.CurrentUserId == currentUserId);

                if (canBeDeleted)
                {
                    // The properties are read before deletion because their SiteId and MissionId
                    // are needed after the map is gone.
                    var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, false);
                    // Editing is ended and the map and its state are unloaded before the row is
                    // deleted, so no live session keeps working on a deleted map.
                    await mapEditingFacade.ExitEditingAsync(mapId);
                    await mapEditingFacade.UnloadMapAsync(mapId);
                    mapStateFacade.UnloadState(mapId);
                    // SiteId is unwrapped with Value, which throws InvalidOperationException when
                    // the session has no site.
                    mapSessionManager.TryClearMapViewerCurrentUserId(currentsession.SiteId!.Value, mapId);
                    
                    // Each map that links to the deleted one gets a Remove event for that link.
                    var linkedMapIds = await mapSubservice.GetLinkingMapIdsAsync(mapId);
                    foreach (var linkedMapId in linkedMapIds)
                    {
                        var contract = new MapLinkedMapEventContract { MapId = mapId, LinkedMapId = linkedMapId, EventType = MapEventType.Remove };
                        await mapEventFacade.AddEventAsync(contract);
                    }
                    
                    var dateDeletedValue = dateDeleted ?? DateTime.UtcNow;
                    await mapSubservice.DeleteMapAsync(mapId, dateDeletedValue);
                    // The delete event is published when no deletion date was passed in, or when
                    // the session has no synchronization client name.
                    if (!dateDeleted.HasValue || String.IsNullOrEmpty(currentsession.SynchronizationClientName))
                        await mapSynchronizationSubservice.PublishDeleteMapAsyncEvent(mapId, dateDeletedValue, mapProperties.SiteId);
                    await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId);
                }

                // When deletion is not allowed, nothing is changed and the result simply reports
                // false.
                return new OperationResultContract(canBeDeleted);
            }
        }

        /// <summary>
        /// Restores a soft-deleted map after checking restore permission, then tells the mission's
        /// clients the map list changed.
        /// </summary>
        public async Task<OperationResultContract> RestoreMapAsync(Guid mapId)
        {
            var canBeRestored = await userMapPermissionsService.CanRestoreMapAsync(mapId);
            if (!canBeRestored)
            {
                throw new ForbiddenOperationException();
            }

            // The true flag is the same one GetDeletedMapStatusAsync passes when reading a deleted
            // map's properties; the mission id is read before the restore call.
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, true);
            await mapSubservice.RestoreMapAsync(mapId);
            await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId);

            return new OperationResultContract(true);
        }

        /// <summary>
        /// Builds the status shown for a deleted map: every capability is false except CanRestore,
        /// no editing user is reported and streaming is disabled.
        /// </summary>
        public async Task<MapStatusResultContract> GetDeletedMapStatusAsync(Guid mapId)
        {
            var canBeViewed = await userMapPermissionsService.CanReadMapAsync(mapId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            var map = await mapSubservice.GetMapPropertiesAsync(mapId, true);

            return new MapStatusResultContract
            {
                CanDelete = false,
                CanEdit = false,
                CanRename = false,
                CanRestore = await userMapPermissionsService.CanRestoreMapAsync(mapId),
                CanTakeover = false,
                CanView = false,
                EditingUserId = default,
                EditingUserName = null,
                HasEditingUser = false,
                MapId = map.Id,
                MissionId = map.MissionId,
                Name = map.Name,
                StreamingMode = MapStreamingMode.Disabled,
            };
        }

        /// <summary>
        /// isLockMission skips only the read check; the capability flags below are still computed
        /// for the caller.
        /// </summary>
        public async Task<MapStatusResultContract> GetMapStatusAsync(Guid mapId, bool isLockMission = false)
        {
            var canBeViewed = isLockMission || await userMapPermissionsService.CanReadMapAsync(mapId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            // Read before the map properties; the editing user fields are filled only when this is
            // an ExistingMapCurrentUserContract.
            var editingUserInfo = await mapSessionManager.GetMapCurrentUser(mapId);

            var map = await mapSubservice.GetMapPropertiesAsync(mapId, false);
            var result = new MapStatusResultContract
            {
                MapId = mapId,
                MissionId = map.MissionId,
                Name = map.Name,
                CanEdit = await userMapPermissionsService.CanEditMapAsync(mapId, false),
                CanTakeover = await userMapPermissionsService.CanOvertakeMapAsync(mapId),
                CanView = await userMapPermissionsService.CanWatchMapStreamAsync(mapId),
                CanDelete = await userMapPermissionsService.CanDeleteMapAsync(mapId),
                CanRestore = await userMapPermissionsService.CanRestoreMapAsync(mapId),
                CanRename = await userMapPermissionsService.CanRenameMapAsync(mapId),
                StreamingMode = map.StreamingMode
            };
            if (editingUserInfo is ExistingMapCurrentUserContract mapCurrentUser)
            {
                // The user is looked up again by id to get a display name for the status.
                var editingUser = await userService.GetByIdAsync(mapCurrentUser.CurrentUserId);
                result.HasEditingUser = true;
                result.EditingUserId = editingUser.Id;
                result.EditingUserName = editingUser.Name;
            }
            return result;
        }

        /// <summary>
        /// Lists deleted maps of a mission that the caller may read, after checking that the caller
        /// may list the mission's maps at all.
        /// </summary>
        public async Task<IEnumerable<MapStatusResultContract>> GetAllDeletedInMissionAsync(Guid missionId)
        {
            var canBeViewed = await userMapPermissionsService.CanListMapsAsync(missionId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            var missionDeletedMapIds = await mapSubservice.GetMissionDeletedMapIdsAsync(missionId);

            var result = new List<MapStatusResultContract>();
            foreach (var mapId in missionDeletedMapIds)
            {
                if (await userMapPermissionsService.CanReadMapAsync(mapId))
                {
                    // GetDeletedMapStatusAsync repeats the read check, so a map only appears when
                    // both checks pass.
                    result.Add(await GetDeletedMapStatusAsync(mapId));
                }
            }

            // ToList copies the list once more before returning it.
            return result.ToList();
        }

        /// <summary>
        /// Builds the mission's map list for the caller, marks maps the caller views, numbers maps
        /// by the caller's access order and sorts by name.
        /// </summary>
        public async Task<IEnumerable<MapStatusResultContract>> GetAllInMissionAsync(Guid missionId)
        {
            var canBeViewed = await userMapPermissionsService.CanListMapsAsync(missionId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            var currentUser = await userSessionManager.GetCurrentUserSession();
            // Map ids are limited to the department station of the current security context.
            var missionMapIds = await mapSubservice.GetMissionMapIdsAsync(missionId, securityContextProvider.Get().DepartmentStationId);
            var result = new List<MapStatusResultContract>();
            foreach (var mapId in missionMapIds)
            {
                // A map id already in the result is skipped, and an unreadable map yields null;
                // only non-null statuses are added, so duplicate ids from the query give one entry
                // each.
                var mapInfo = result.All(s=>s.MapId!=mapId) ?  await userMapPermissionsService.CanReadMapAsync(mapId) ? await GetMapStatusAsync(mapId) : null : null;
                if (mapInfo!=null)
                {
                    result.Add(mapInfo);
                }
            }
            var userMapAccessInfo = mapSessionManager.GetUserAllMapsInfo(currentUser.UserId, missionId);
            // Applies when the list is not empty, every listed map has an editing user, and the
            // caller neither edits nor views any map. Example: two maps, both edited by other
            // users, and the caller has no sessions, so the first map in query order is marked as
            // viewed.
            if (result.Count > 0 && result.Where(m => !m.EditingUserId.HasValue).ToList().Count == 0 && ((userMapAccessInfo?.EditedMaps?.Count ?? 0) == 0 && (userMapAccessInfo?.ViewedMaps?.Count ?? 0)==0))
            {
                var viewedEditingMap = result.FirstOrDefault(m => m.EditingUserId.HasValue);
                if (viewedEditingMap != null)
                {
                    viewedEditingMap.IsViewMode = true;
                }
            }
            // Maps the caller views are flagged IsViewMode and have their editing user id cleared;
            // readable viewed maps missing from the list are added with a fresh status.
            if (userMapAccessInfo != null)
            {
                foreach (var viewedMap in userMapAccessInfo.ViewedMaps)
                {
                    if (await userMapPermissionsService.CanReadMapAsync(viewedMap.MapId))
                    {
                        var existingResult = result.FirstOrDefault(m => m.MapId == viewedMap.MapId);
                        if (existingResult == null)
                        {
                            var contractToAdd = await GetMapStatusAsync(viewedMap.MapId);
                            contractToAdd.IsViewMode = true;
                            contractToAdd.EditingUserId = default;
                            result.Add(contractToAdd);
                        }
                        else
                        {
                            existingResult.IsViewMode = true;
                            existingResult.EditingUserId = default;
                        }
                    }
                }
                // Number is the 1-based position in the caller's chronological access list; for
                // example, the third entry gets 3. Maps absent from that list keep their default
                // Number.
                foreach (var userMapAccess in userMapAccessInfo.AllMapsChronologicalOrder)
                {
                    var mapStatus = result.FirstOrDefault(m => m.MapId == userMapAccess.MapId);
                    if (mapStatus != null)
                        mapStatus.Number = userMapAccessInfo.AllMapsChronologicalOrder.IndexOf(userMapAccess) + 1;
                }
            }
            // The final order is by name, so the numbering does not affect position.
            return result.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Removes the current user from maps they no longer have permission to view or edit in
        /// their current mission and reports what is left.
        /// </summary>
        public async Task<MapTakeawayResultContract> TakeAwayAllMapsFromUser()
        {
            var currentUser = await userSessionManager.GetCurrentUserSession();

            var editMapAccessRevoked = false;

            // Without a current mission there is nothing to check, so a false result with an empty
            // message is returned.
            if (!currentUser.CurrentMissionId.HasValue)
            {
                return new MapTakeawayResultContract(false, "");
            }

            var userMapAccess = mapSessionManager.GetUserAllMapsInfo(currentUser.UserId, currentUser.CurrentMissionId.Value);

            if (userMapAccess != null)
            {
                foreach (var viewedMap in userMapAccess.ViewedMaps)
                {
                    // A viewed map is dropped when the user may no longer watch its stream.
                    var canWatchMapStream = await userMapPermissionsService.CanWatchMapStreamAsync(viewedMap.MapId);
                    if (!canWatchMapStream)
                    {
                        await mapSessionManager.TryClearMapCurrentViewerId(currentUser.CurrentMissionId.Value, viewedMap.MapId, currentUser.UserId);
                        editMapAccessRevoked = true;
                    }
                }
                foreach (var editedMap in userMapAccess.EditedMaps)
                {
                    // The true flag passed to CanEditMapAsync differs from the false used in
                    // GetMapStatusAsync.
                    var isMapEditable = await userMapPermissionsService.CanEditMapAsync(editedMap.MapId, true);
                    if (!isMapEditable)
                    {
                        // The state is unloaded only when write access was actually released, but
                        // the revoked flag is set either way.
                        var takeAwayTrial = await mapWriteAccessManager.TryReleaseWriteAccessAsync(editedMap.MapId);
                        if (takeAwayTrial)
                            mapStateFacade.UnloadState(editedMap.MapId);
                        editMapAccessRevoked = true;
                    }
                }
                // The notification is sent whenever the user had session info, even if nothing was
                // revoked.
                await missionMapClientNotifier.SendMapListChanged(currentUser.CurrentMissionId.Value);

                // The session info is re-read so the reply reflects what remains: an edited map id
                // is preferred, then a viewed map id with the view flag set, otherwise an
                // all-taken-away message key.
                if (editMapAccessRevoked)
                {
                    userMapAccess = mapSessionManager.GetUserAllMapsInfo(currentUser.UserId, currentUser.CurrentMissionId.Value);

                    if (userMapAccess?.EditedMaps.Any() == true)
                        return new MapTakeawayResultContract(true, "Map_SomeMapTakenAway", userMapAccess.EditedMaps.First().MapId.ToString());
                    else if (userMapAccess?.ViewedMaps.Any() == true)
                        return new MapTakeawayResultContract(true, "Map_SomeMapTakenAway", userMapAccess?.ViewedMaps.First().MapId.ToString(), true);

                    return new MapTakeawayResultContract(true, "Map_AllMapTakenAway");
                }
            }

            // Also reached when the user had no session info or when nothing was revoked.
            return new MapTakeawayResultContract(false, "");
        }

        /// <summary>
        /// Adds the layers one at a time, awaiting each, so a failure stops the loop with the
        /// earlier layers already added.
        /// </summary>
        private async Task CreateMapLayers(Guid mapId, IList<CreateMapMapLayerContract>? layersContracts)
        {
            if (layersContracts == null)
            {
                return;
            }

            foreach (var layerContract in layersContracts)
            {
                await CreateMapLayer(mapId, layerContract);
            }
        }

        /// <summary>
        /// Returns statuses for every map of the mission that has a current editor, without the
        /// caller's read check.
        /// </summary>
        public async Task<IEnumerable<MapStatusResultContract>> GetAllEditedAsync(Guid missionId)
        {
            var editedMaps = (await mapSessionManager.GetMissionMapsCurrentUsers(missionId))
                .Where(i => i is ExistingMapCurrentUserContract);

            var result = new List<MapStatusResultContract>();
            foreach (var editedMap in editedMaps)
            {
                // isLockMission is true, so GetMapStatusAsync skips the read check for these maps.
                result.Add(await GetMapStatusAsync(editedMap.MapId, true));
            }
            return result;
        }

        /// <summary>
        /// Checks that the caller may list the mission's maps, then returns the caller's own edited
        /// and viewed maps.
        /// </summary>
        public async Task<IEnumerable<MapStatusResultContract>> GetAllEditedByCurrentUserAsync(Guid missionId)
        {
            var canBeViewed = await userMapPermissionsService.CanListMapsAsync(missionId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            return await GetUserAllMapsInfo(missionId);
        }

        /// <summary>
        /// Edited maps come first, then viewed maps flagged IsViewMode; each status still goes
        /// through the read check in GetMapStatusAsync.
        /// </summary>
        public async Task<IEnumerable<MapStatusResultContract>> GetUserAllMapsInfo(Guid missionId)
        {
            var currentUser = await userSessionManager.GetCurrentUserSession();
            var mapStatusContract = new List<MapStatusResultContract>();
            var userMapAccess = mapSessionManager.GetUserAllMapsInfo(currentUser.UserId, missionId);
            if (userMapAccess != null)
            {
                foreach (var editedMap in userMapAccess.EditedMaps)
                {
                    mapStatusContract.Add(await GetMapStatusAsync(editedMap.MapId));
                }
                foreach (var viewedMap in userMapAccess.ViewedMaps)
                {
                    var mapContract = await GetMapStatusAsync(viewedMap.MapId);
                    mapContract.IsViewMode = true;
                    mapStatusContract.Add(mapContract);
                }
            }
            return mapStatusContract;
        }

        /// <summary>
        /// Returns the departments that stream any map of the mission, limited to the caller's
        /// department station, as id and name pairs.
        /// </summary>
        public async Task<IEnumerable<MissionMapDepartmentContract>> GetDepartmentsForMissionMapLayersAsync(Guid mapId, Guid missionId)
        {
            var canBeViewed = await userMapPermissionsService.CanListMapsAsync(missionId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            // The select is deferred, so the contracts are built when the caller enumerates the
            // result.
            var departmentsList = await mapSubservice.GetDepartmentsWhichStreamsAnyMap(mapId, missionId, securityContextProvider.Get().DepartmentStationId);
            return departmentsList.Select(d => new MissionMapDepartmentContract { DepartmentId = d.Id, DepartmentName = d.Name });
        }

        /// <summary>
        /// Lists mission maps that can be used as layers on the given map, filtered by department
        /// and sorting, keeping only maps the caller can read.
        /// </summary>
        public async Task<IEnumerable<MissionMapLayerContract>> GetMissionMapLayersAsync(Guid mapId, Guid missionId, Guid? departmentId, SortingFilterContract sortingFilter)
        {
            var canBeViewed = await userMapPermissionsService.CanListMapsAsync(missionId);
            if (!canBeViewed)
            {
                throw new ForbiddenOperationException();
            }

            var missionMaps = await mapSubservice.GetMissionMapsForLayersAsync(mapId, missionId, securityContextProvider.Get().DepartmentStationId, departmentId, sortingFilter);

            var result = new List<MissionMapLayerContract>();
            foreach (var map in missionMaps)
            {
                var canMapBeViewed = await userMapPermissionsService.CanReadMapAsync(map.Id);
                if (canMapBeViewed)
                {
                    var missionMapLayer = new MissionMapLayerContract { MapId = map.Id, MapName = map.Name };
                    result.Add(missionMapLayer);
                }
            }

            return result;
        }

        /// <summary>
        /// Reports each map that links to the given map and whether someone is editing it; with
        /// onlyCurrentlyEdited, unedited linking maps are left out.
        /// </summary>
        public async Task<IEnumerable<MapLinkingStatusContract>> GetLinkingMapsAsync(Guid mapId, bool onlyCurrentlyEdited)
        {
            var linkingMapIds = await mapSubservice.GetLinkingMapIdsAsync(mapId);
            // With no linking maps the result is empty and the map properties are never read.
            if (!linkingMapIds.Any())
            {
                return Enumerable.Empty<MapLinkingStatusContract>();
            }

            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId);
            var currentlyEditedMaps = await mapSessionManager.GetMissionMapsCurrentUsers(mapProperties.MissionId);
            var result = new List<MapLinkingStatusContract>();
            foreach (var linkingMapId in linkingMapIds)
            {
                var contract = new MapLinkingStatusContract { LinkingMapId = linkingMapId };
                // SingleOrDefault throws if the session list holds more than one entry for the
                // same map id.
                var mapEditingUser = currentlyEditedMaps.SingleOrDefault(m => m.MapId == linkingMapId);
                if (mapEditingUser is ExistingMapCurrentUserContract existingEditingUser)
                {
                    contract.HasEditingUser = true;
                    contract.EditingUserId = existingEditingUser.CurrentUserId;
                }
                else if (onlyCurrentlyEdited) continue;

                result.Add(contract);
            }

            return result;
        }

        public async Task<string> GetNextMapNumber(Guid missionId)
        {
            return await mapSubservice.GetNextMapNumber(missionId);
        }

        /// <summary>
        /// Wraps the site's default map setting in a contract.
        /// </summary>
        public async Task<DefaultMapSettingsContract> GetDefaultMapSettings()
        {
            return new DefaultMapSettingsContract(await siteSettingsProvider.GetValueAsync(b => b.DefaultMapSiteSetting));
        }

        /// <summary>
        /// Checks a proposed name by running it through the naming subservice on a contract holding
        /// only mission id and name; any exception other than ValidationErrorException propagates
        /// to the caller.
        /// </summary>
        public async Task<OperationResultContract> ValidateMapName(ValidateMapNameContract validateNameContract)
        {
            var contract = new CreateMapContract
            {
                MissionId = validateNameContract.MissionId,
                Name = validateNameContract.Name
            };

            try
            {
                await mapNamingSubservice.CheckAndAdjustMapName(contract);
                return new OperationResultContract(true);
            }
            catch (ValidationErrorException)
            {
                return new OperationResultContract(false);
            }
        }

        /// <summary>
        /// Delegates the reassignment of the mission's maps' creator department to the subservice.
        /// </summary>
        public async Task AssignMissionMapsToMissionDepartment(Guid missionId)
        {
            await mapSubservice.UpdateMissionMapsCreatorDepartmentAsync(missionId);
        }

        /// <summary>
        /// Maps each predefined layer of the map to a contract and attaches its group's
        /// automatic-loading flag.
        /// </summary>
        public async Task<IEnumerable<MapPredefinedLayerContract>> GetPredefinedLayersContractAsync(Guid mapId)
        {
            // The flattened group list lets each layer find its group by id without walking the
            // hierarchy.
            var groups = await mapPredefinedLayerGroupService.GetFlattenGroups();
            var layers = (await mapSubservice.GetPredefinedLayersAsync(mapId)).Select((layer) =>
            {
                var group = groups.FirstOrDefault(x => x.Id == layer.GroupId);
                var layerContract = new MapPredefinedLayerContract()
                {
                    Id = layer.Id,
                    LayerType = layer.LayerType,
                    LoadAutomaticallyOnMap = layer.LoadAutomaticallyOnMap,
                    Url = layer.Url,
                    OfflineMapsServerFileName = layer.OfflineMapsServerFileName,
                    LayerProcessingStatus = layer.LayerProcessingStatus,
                    PortalItemId = layer.PortalItemId,
                    Visible = layer.Visible,
                    VisibleSublayers = layer.VisibleSublayers,
                    LayerFromUrlType = layer.LayerFromUrlType,
                    ArcGISOnlineLayerType = layer.ArcGISOnlineLayerType,
                    Name = layer.Name,
                    GroupId = layer.GroupId,
                    UrlLayerType = layer.UrlLayerType,
                    UserName = layer.UserName,
                    PasswordExists = !String.IsNullOrEmpty(layer.Password),
                    GroupVisible = group != null ? group.LoadAutomaticallyOnMap ?? false : false,
                    GroupLoadAutomaticallyOnMap = group?.LoadAutomaticallyOnMap,
                };
                return layerContract;
            }).ToList();

            return layers;
        }

        /// <summary>
        /// Walks up the group's parent chain and returns true as soon as any group on it loads
        /// automatically. Example: a child with a false flag whose parent has true gives true; a
        /// chain ending at a root with no true flag gives false.
        /// </summary>
        private async Task<Boolean> IsGroupLoadAutomaticallyOnMap(Guid groupId)
        {
            bool LoadAutomatically = false;
            var group = await mapPredefinedLayerGroupService.GetGroupEntity(groupId);
            if (group.LoadAutomaticallyOnMap.GetValueOrDefault()) LoadAutomatically = true;
            else if (group.ParentId.HasValue) LoadAutomatically = await IsGroupLoadAutomaticallyOnMap(group.ParentId.Value);

            return LoadAutomatically;
        }

        /// <summary>
        /// Maps the cockpit's predefined layers to contracts without group data; the projection is
        /// deferred and runs each time the result is enumerated.
        /// </summary>
        public async Task<IEnumerable<MapPredefinedLayerContract>> GetPredefinedCockpitLayersContractAsync()
        {
            var layers = (await mapSubservice.GetPredefinedCockpitLayersAsync()).Select(layer => new MapPredefinedLayerContract
            {
                Id = layer.Id,
                LayerType = layer.LayerType,
                LoadAutomaticallyOnMap = layer.LoadAutomaticallyOnMap,
                Url = layer.Url,
                OfflineMapsServerFileName = layer.OfflineMapsServerFileName,
                LayerProcessingStatus = layer.LayerProcessingStatus,
                PortalItemId = layer.PortalItemId,
                UrlLayerType = layer.UrlLayerType,
                UserName = layer.UserName,
                PasswordExists = !String.IsNullOrEmpty(layer.Password),
                Visible = layer.Visible,
                VisibleSublayers = layer.VisibleSublayers,
                LayerFromUrlType = layer.LayerFromUrlType,
                ArcGISOnlineLayerType = layer.ArcGISOnlineLayerType,
                Name = layer.Name,
            });
            return layers;
        }

        /// <summary>
        /// Adds predefined layers to a map only when the caller holds or obtains write access to
        /// it.
        /// </summary>
        public async Task<OperationResultContract> CreatePredefinedLayersForMapAsync(AddPredefinedLayersContract addPredefinedlayersContract)
        {
            try
            {
                var mapId = addPredefinedlayersContract.MapId;

                // Any status other than Allowed is refused.
                var accessStatus = await mapWriteAccessManager.GetAndRequestWriteAccessStatusAsync(mapId);
                if (accessStatus != MapWriteAccessStatus.Allowed)
                {
                    throw new ForbiddenOperationException();
                }

                await CreateMapLayers(mapId, addPredefinedlayersContract.LayersContracts);
            }
            catch
            {
                return new OperationResultContract(false);
            }
            return new OperationResultContract(true);
        }

        /// <summary>
        /// Returns the hydrants layer as a contract, or an empty contract when none is configured.
        /// </summary>
        public async Task<HydrantsLayerContract> GetHydrantsLayerContractAsync()
        {
            var hydrantsLayer = await mapSubservice.GetHydrantsLayerAsync();
            if (hydrantsLayer is not null)
            {
                var layerContract = new HydrantsLayerContract
                {
                    Url = hydrantsLayer.Url,
                    LayerProcessingStatus = hydrantsLayer.LayerProcessingStatus,
                    OfflineMapsServerFileName = hydrantsLayer.OfflineMapsServerFileName,
                    PortalItemId = hydrantsLayer.PortalItemId,
                    UrlLayerType = hydrantsLayer.UrlLayerType,
                    Visible = hydrantsLayer.Visible,
                    VisibleSublayers = hydrantsLayer.VisibleSublayers,
                    ArcGISOnlineLayerType = hydrantsLayer.ArcGISOnlineLayerType,
                    HydrantsLayerType = hydrantsLayer.HydrantsLayerType!.Value,
                };
                return layerContract;
            }
            return new HydrantsLayerContract();
        }

        /// <summary>
        /// Returns the grid layer as a contract, or an empty contract when none is configured.
        /// </summary>
        public async Task<GridLayerContract> GetGridLayerContractAsync()
        {
            var gridLayer = await mapSubservice.GetGridLayerAsync();
            if (gridLayer is not null)
            {
                var layerContract = new GridLayerContract
                {
                    Url = gridLayer.Url,
                    LayerProcessingStatus = gridLayer.LayerProcessingStatus,
                    OfflineMapsServerFileName = gridLayer.OfflineMapsServerFileName,
                    PortalItemId = gridLayer.PortalItemId,
                    UrlLayerType = gridLayer.UrlLayerType,
                    Visible = gridLayer.Visible,
                    VisibleSublayers = gridLayer.VisibleSublayers,
                    ArcGISOnlineLayerType = gridLayer.ArcGISOnlineLayerType,
                    GridLayerType = gridLayer.GridLayerType ?? GridLayerTypeEnum.LKP,
                };
                return layerContract;
            }
            return new GridLayerContract();
        }

        /// <summary>
        /// Reports whether any stored layer data of the given type has a fileName entry equal to
        /// the given file name.
        /// </summary>
        public async Task<bool> IsOfflineLayerInUse(MapLayerType layerType, string fileNameWithExtension)
        {
            // Each item is accessed through dynamic binding, so the fileName lookup and the
            // comparison are resolved at runtime.
            return (await mapSubservice.GetMapLayersDataByType(layerType))
                .Any(d => ((dynamic)d)["fileName"] == fileNameWithExtension);
        }

        /// <summary>
        /// Wraps the ArcGIS settings in a geocode locator contract.
        /// </summary>
        public async Task<GetGeocodeLocatorSettingContract> GetGeocodeLocatorSettingAsync()
        {
            return new GetGeocodeLocatorSettingContract(await siteSettingsProvider.GetValueAsync(x => x.ArcgisSettings));
        }

        /// <summary>
        /// Builds a geometry service contract from the same ArcGIS settings as the geocode locator.
        /// </summary>
        public async Task<GetGeometryServiceSettingContract> GetGeometryServiceSettingsAsync()
        {
            return new GetGeometryServiceSettingContract(await siteSettingsProvider.GetValueAsync(x => x.ArcgisSettings));

        }

        public async Task<bool> IsMapNameUniqueAsync(Guid missionId, string mapName)
        {
            return await mapNamingSubservice.IsMapNameUniqueAsync(missionId, mapName);
        }

        /// <summary>
        /// Runs the checks needed before a map is created and returns the same contract instance,
        /// with its Name possibly replaced.
        /// </summary>
        private async Task<CreateMapContract> ValidateCreateMapContractAsync(CreateMapContract contract, bool isFromSynchronization = false, DateTime? createdDate = null)
        {
            if (contract == null)
            {
                throw new ArgumentNullException(nameof(contract));
            }

            // IsAutoGenerated is passed along, so permission may differ for generated maps;
            // MissionId.Value throws when the mission id is null.
            var canCreate = await userMapPermissionsService.CanCreateMapAsync(contract.MissionId!.Value, contract.IsAutoGenerated);
            if (!canCreate)
            {
                throw new ForbiddenOperationException();
            }

            var currentUser = await userSessionManager.GetCurrentUserSession();
            // The limit is checked per user, mission and map type; exceeding it throws
            // MapCountExceededException.
            var isWithinMapCountLimits = await userMapPermissionsService.IsUserMapsCountAllowed(contract.MissionId!.Value, currentUser.UserId, contract.MapType);
            if (!isWithinMapCountLimits)
            {
                throw new MapCountExceededException("You have reached the maximum number of allowed maps.");
            }

            // The naming subservice returns the name to store; the synchronization flag and
            // creation date are passed through to it.
            contract.Name = await mapNamingSubservice.CheckAndAdjustMapName(contract, isFromSynchronization, createdDate);

            return contract;
        }

        /// <summary>
        /// The same id is used as both ClientId and Id, so the value returned to the caller
        /// identifies the layer in the map state.
        /// </summary>
        private Guid AddDefaultBaseMapLayer(Guid mapId, Guid? basemapId = null)
        {
            var layerId = basemapId ?? Guid.NewGuid();

            var contract = new MapLayerEventContract
            {
                ClientId = layerId,
                EventType = MapEventType.Add,
                JsonData = "{}",
                LayerType = MapLayerType.BaseMap,
                MapId = mapId,
                Id = layerId,
            };

            // The layer goes only into the current map state, not through the map event facade as
            // requested layers do; the result of TryAddToCurrentState is not checked.
            mapStateFacade.TryAddToCurrentState(contract.ToDto());
            return layerId;
        }

        /// <summary>
        /// Same as the default base map layer, except that the caller's JSON is stored as the layer
        /// data.
        /// </summary>
        private Guid AddCustomBaseMapLayer(Guid mapId, string baseMapJsonData, Guid? basemapId = null)
        {
            var layerId = basemapId ?? Guid.NewGuid();
            var contract = new MapLayerEventContract
            {
                ClientId = layerId,
                EventType = MapEventType.Add,
                JsonData = baseMapJsonData,
                LayerType = MapLayerType.BaseMap,
                MapId = mapId,
                Id = layerId,
            };

            mapStateFacade.TryAddToCurrentState(contract.ToDto());

            return layerId;
        }

        /// <summary>
        /// Only ClientId is set, from a new Guid, and the data is an empty string rather than "{}".
        /// </summary>
        private void AddDefaultObjectLayer(Guid mapId)
        {
            var contract = new MapLayerEventContract
            {
                ClientId = Guid.NewGuid(),
                EventType = MapEventType.Add,
                JsonData = "",
                LayerType = MapLayerType.ObjectLayer,
                MapId = mapId
            };
            mapStateFacade.TryAddToCurrentState(contract.ToDto());
        }

        /// <summary>
        /// Stores the favourite base map setting for a new map as a JSON array of three fixed ids,
        /// adding it or updating an existing one.
        /// </summary>
        private async Task AddDefaultFavouriteBasemapsAsync(Guid mapId)
        {
            var defaultFavouriteBasemapsIds = new[]
            {
                "2ea9c9cf54cb494187b03a5057d1a830",
                "f81bc478e12c4f1691d0d7ab6361f5a6",
                "588f0e0acc514c11bc7c898fed9fc651"
            };

            var settingContract = new MapSettingContract
            {
                SettingType = MapSettingEnum.FavouriteBasemap,
                MapId = mapId,
                JsonData = JsonConvert.SerializeObject(defaultFavouriteBasemapsIds)
            };
            await mapSettingsService.AddOrUpdateMapSettingAsync(settingContract);
        }

        /// <summary>
        /// Assigns the map id to the layer contract, which changes the caller's object, and submits
        /// it as an Add event, returning the event facade's result.
        /// </summary>
        private async Task<OperationResultContract> CreateMapLayer(Guid mapId, CreateMapMapLayerContract layerContract)
        {
            layerContract.MapId = mapId;
            var mapEvent = layerContract.ToEventContract(MapEventType.Add);
            return await mapEventFacade.AddEventAsync(mapEvent);
        }
        /// <summary>
        /// Returns the ClientId of the first base map layer in the map's current state as a string,
        /// or null when there is none.
        /// </summary>
        private async Task<string?> GetBaseMapLayerClientId(Guid mapId)
        {
            var mapState = await mapStateFacade.GetCurrentStateAsync(mapId);
            return mapState.MapLayers.FirstOrDefault(x => x.LayerType == MapLayerType.BaseMap)?.ClientId.ToString();
        }
    }
}
