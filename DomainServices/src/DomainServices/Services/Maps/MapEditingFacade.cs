/*
 * Exposes the map-editing workflow: opening a map for editing, refreshing it, finding a free map
 * in a mission, leaving or unloading it, answering or cancelling takeover requests, committing
 * pending changes and changing sharing options. Most public methods first run permission checks on
 * IUserMapPermissionsService and compare the write-access status from IMapWriteAccessManager with
 * Allowed, throwing ForbiddenOperationException on any failure. Map state is read from and
 * committed or unloaded through IMapStateFacade, and map properties are read and written through
 * IMapSubservice. After a change, connected clients are notified, and exit and sharing updates are
 * also published through IMapSynchronizationSubservice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.State;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Maps;
using DomainServices.Dto.Maps.State;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.Internal.StreamingMode;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Maps;

/// <summary>
/// Holds no state of its own besides the injected services, so each call works only from what those
/// services return at that moment.
/// </summary>
internal class MapEditingFacade : IMapEditingFacade
{
    private readonly IMapWriteAccessManager mapWriteAccessManager;
    private readonly IUserSessionManager userSessionManager;
    private readonly IUserMapPermissionsService userMapPermissionsService;
    private readonly IMapSubservice mapSubservice;
    private readonly IMapStateFacade mapStateFacade;
    private readonly IMapStreamClientNotifier mapStreamClientNotifier;
    private readonly IMissionMapClientNotifier missionMapClientNotifier;
    private readonly IStreamingModeSwitchingStrategyFactory streamingModeSwitchingStrategyFactory;
    private readonly ISecurityContextProvider securityContextProvider;
    private readonly IMapSynchronizationSubservice mapSynchronizationSubservice;
    private readonly IOpenMapLimitService openMapLimitService;
    private readonly IMapSessionManager mapSessionManager;
    private readonly IMapOvertakingRequestService mapOvertakingRequestService;
    private readonly IRepository<Mission> missionRepository;

    public MapEditingFacade(
        IMapWriteAccessManager mapWriteAccessManager,
        IUserSessionManager userSessionManager,
        IUserMapPermissionsService userMapPermissionsService,
        IMapSubservice mapSubservice,
        IMapStateFacade mapStateFacade,
        IMapStreamClientNotifier mapStreamClientNotifier,
        IMissionMapClientNotifier missionMapClientNotifier,
        IStreamingModeSwitchingStrategyFactory streamingModeSwitchingStrategyFactory,
        ISecurityContextProvider securityContextProvider,
        IMapSynchronizationSubservice mapSynchronizationSubservice,
        IOpenMapLimitService openMapLimitService,
        IMapSessionManager mapSessionManager,
        IMapOvertakingRequestService mapOvertakingRequestService,
        IRepository<Mission> missionRepository)
    {
        this.mapWriteAccessManager = mapWriteAccessManager;
        this.userSessionManager = userSessionManager;
        this.userMapPermissionsService = userMapPermissionsService;
        this.mapSubservice = mapSubservice;
        this.mapStateFacade = mapStateFacade;
        this.mapStreamClientNotifier = mapStreamClientNotifier;
        this.missionMapClientNotifier = missionMapClientNotifier;
        this.streamingModeSwitchingStrategyFactory = streamingModeSwitchingStrategyFactory;
        this.securityContextProvider = securityContextProvider;
        this.mapSynchronizationSubservice = mapSynchronizationSubservice;
        this.openMapLimitService = openMapLimitService;
        this.mapSessionManager = mapSessionManager;
        this.mapOvertakingRequestService = mapOvertakingRequestService;
        this.missionRepository = missionRepository;
    }

    /// <summary>
    /// Opens a map for the current user: edit permission, then the child-map commit, then the
    /// open-maps limit, then the write-access request. Map data is filled only when access is
    /// Allowed, but the map is marked processed whatever the status is.
    /// </summary>
    public async Task<RequestMapForEditingResultContract> RequestMapForEditingAsync(Guid mapId, DateTime? dateModified = null)
    {
        if (!await userMapPermissionsService.CanEditMapAsync(mapId, false))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapSubservice.GetStreamingModeAsync(mapId) == MapStreamingMode.Child)
        {
            // commit child map changes on the spot to the parent
            mapStateFacade.Commit(mapId);
        }

        // Runs before write access is requested, so a user over the limit fails here without
        // changing the map's write-access state.
        await openMapLimitService.VerfiyOpenMapsLimit();

        var writeAccessStatus = await mapWriteAccessManager.GetAndRequestWriteAccessStatusAsync(mapId);
        var result = new RequestMapForEditingResultContract { Result = writeAccessStatus };
        if (writeAccessStatus == MapWriteAccessStatus.Allowed)
        {
            await FillMapData(mapId, result);
        }

        // A null dateModified falls back to the current UTC time, so every call records a
        // timestamp.
        var dateModifiedValue = dateModified ?? DateTime.UtcNow;
        await mapSubservice.SetMapProcessed(mapId, dateModifiedValue);
        return result;
    }

    /// <summary>
    /// Same as RequestMapForEditingAsync without the child commit, the open-maps limit check and
    /// the processed mark.
    /// </summary>
    public async Task<RequestMapForEditingResultContract> RequestMapForEditingSubsequentAsync(Guid mapId)
    {
        if (!await userMapPermissionsService.CanEditMapAsync(mapId, false))
        {
            throw new ForbiddenOperationException();
        }

        var writeAccessStatus = await mapWriteAccessManager.GetAndRequestWriteAccessStatusAsync(mapId);
        var result = new RequestMapForEditingResultContract { Result = writeAccessStatus };
        if (writeAccessStatus == MapWriteAccessStatus.Allowed)
        {
            await FillMapData(mapId, result);
        }

        return result;
    }

    /// <summary>
    /// Checks no permissions and requests no write access; the status is fixed to Allowed, so the
    /// current map data is always loaded and returned.
    /// </summary>
    public async Task<RequestMapForEditingResultContract> RequestMapForRefreshSubsequentAsync(Guid mapId)
    {
        var writeAccessStatus = MapWriteAccessStatus.Allowed;
        var result = new RequestMapForEditingResultContract { Result = writeAccessStatus };
        if (writeAccessStatus == MapWriteAccessStatus.Allowed)
        {
            await FillMapData(mapId, result);
        }

        return result;
    }

    /// <summary>
    /// Returns the first map of the mission that has no current user and for which the write-access
    /// call gives Allowed. It returns a placeholder key when no map is free, or when every free map
    /// is refused.
    /// </summary>
    public async Task<FirstAvailableMapContract> GetFirstAvailableMap(Guid missionId)
    {
        var availableMaps = (await mapSessionManager.GetMissionMapsCurrentUsers(missionId))
            .Where(x => !x.HasCurrentUser)
            .ToList();

        if (!availableMaps.Any())
        {
            return new FirstAvailableMapContract("NoMapPlaceholder_NoExistingMapFound");
        }

        // Maps are tried in the order the session manager returns them; the loop stops at the
        // first Allowed result.
        foreach (var map in availableMaps)
        {
            try
            {
                var writeAccessStatus = await mapWriteAccessManager.GetAndRequestWriteAccessStatusAsync(map.MapId);
                if (writeAccessStatus == MapWriteAccessStatus.Allowed)
                {
                    return new FirstAvailableMapContract(map.MapId);
                }
            }
            catch (ValidationErrorException)
            {
            }
        }

        return new FirstAvailableMapContract("NoMapPlaceholder_MapNotAvailable");
    }

    /// <summary>
    /// Fills MapState and MapSharingOptions on the passed result and returns the same instance.
    /// Elements of each linked map are loaded one after another, so the number of state calls grows
    /// with the number of linked maps.
    /// </summary>
    private async Task<RequestMapForEditingResultContract> FillMapData(Guid mapId, RequestMapForEditingResultContract result)
    {
        var mapStateDto = await mapStateFacade.GetCurrentStateAsync(mapId);

        var linkedMapElements = new List<GetMapElementsContract>();
        foreach (var linkedMap in mapStateDto.LinkedMaps)
        {
            var currentMapElements = await mapStateFacade.GetCurrentMapElementsAsync(linkedMap.Id);

            linkedMapElements.Add(
                new GetMapElementsContract
                {
                    MapId = linkedMap.Id,
                    MapElements = currentMapElements.Select(e => e.ToContract()).ToList()
                });
        }

        // Linked-map elements are collected before this call because they are passed into the
        // state contract.
        result.MapState = mapStateDto.ToContract(linkedMapElements);
        result.MapSharingOptions = await GetMapSharingOptionsContractAsync(mapId);

        return result;
    }

    /// <summary>
    /// Releases the caller's write access and, if the release succeeds, unloads the map state,
    /// publishes an exit event and optionally tells mission clients that the map list changed.
    /// </summary>
    public async Task<OperationResultContract> ExitEditingAsync(Guid mapId, bool sendNotication = true)
    {
        var mapWriteAccessStatus = await mapWriteAccessManager.GetWriteAccessStatusAsync(mapId, true);
        // A caller without write access has nothing to release; this counts as success and touches
        // no state.
        if (mapWriteAccessStatus != MapWriteAccessStatus.Allowed)
        {
            return new OperationResultContract(success: true, message: "");
        }

        var success = await mapWriteAccessManager.TryReleaseWriteAccessAsync(mapId);
        if (success)
        {
            // Properties are read before the state is unloaded; their SiteId and MissionId feed
            // the exit event and the notification.
            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId);

            mapStateFacade.UnloadState(mapId);

            await mapSynchronizationSubservice.PublishExitMapAsyncEvent(mapId, DateTime.UtcNow, mapProperties.SiteId);

            // With sendNotication false, the exit event is still published and only the map-list
            // notification is skipped.
            if (sendNotication)
            {
                await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId, null);
            }
        }

        return new OperationResultContract(success: success, message: "");
    }

    /// <summary>
    /// Runs no permission checks. When clearing the write-access data succeeds, streaming is
    /// switched to Disabled before the state is unloaded and mission clients are told the map list
    /// changed; on failure nothing else happens.
    /// </summary>
    public async Task<OperationResultContract> UnloadMapAsync(Guid mapId)
    {
        var success = await mapWriteAccessManager.TryClearMapWriteAccessDataAsync(mapId);
        if (success)
        {
            await SwitchMapStreamingMode(mapId, MapStreamingMode.Disabled);

            var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId);
            mapStateFacade.UnloadState(mapId);
            await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId, null);
        }

        return new OperationResultContract(success: success, message: "");
    }

    /// <summary>
    /// Requires edit permission on the map and passes the decision to the write-access manager.
    /// </summary>
    public async Task<OperationResultContract> RespondMapOvertakingRequestAsync(RespondMapRequestContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // MapId and IsAccepted are nullable; the null-forgiving operator does not guard them, so a
        // null value makes Value throw InvalidOperationException.
        if (!await userMapPermissionsService.CanEditMapAsync(contract.MapId!.Value, true))
        {
            throw new ForbiddenOperationException();
        }

        var result = contract.IsAccepted!.Value
            ? mapWriteAccessManager.AcceptMapOvertakingRequestAsync(contract.MapId!.Value)
            : mapWriteAccessManager.RejectMapOvertakingRequestAsync(contract.MapId!.Value);
        return await result;
    }

    /// <summary>
    /// Commits pending map changes after four checks: edit permission, stream permission, Allowed
    /// write access and an enabled stream. Each failed check throws ForbiddenOperationException.
    /// </summary>
    public async Task<OperationResultContract> CommitChangesAsync(Guid mapId)
    {
        await userSessionManager.GetCurrentUserSession();
        if (!await userMapPermissionsService.CanEditMapAsync(mapId, true))
        {
            throw new ForbiddenOperationException();
        }

        if (!await userMapPermissionsService.CanStreamMapAsync(mapId))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(mapId) != MapWriteAccessStatus.Allowed)
        {
            throw new ForbiddenOperationException();
        }

        if (!await mapSubservice.HasStreamEnabledAsync(mapId))
        {
            throw new ForbiddenOperationException();
        }

        // Commit returns the committed events; they are turned into contracts at once so the
        // notifier receives a materialized list.
        var commitedEvents = mapStateFacade.Commit(mapId);
        var commitedEventsContracts = commitedEvents.Select(e => e.ToMapEventContract()).ToList();

        // With zero committed events no update is sent, yet the call still reports success.
        if (commitedEvents.Any())
        {
            await mapStreamClientNotifier.SendMapUpdated(mapId, commitedEventsContracts);
        }

        return new OperationResultContract(success: true, message: "");
    }

    /// <summary>
    /// Returns the sharing options only to a caller who may stream the map and holds write access
    /// on it.
    /// </summary>
    public async Task<GetMapSharingOptionsContract> GetMapSharingOptionsAsync(Guid mapId)
    {
        if (!await userMapPermissionsService.CanStreamMapAsync(mapId))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(mapId) != MapWriteAccessStatus.Allowed)
        {
            throw new ForbiddenOperationException();
        }

        return await GetMapSharingOptionsContractAsync(mapId);
    }

    /// <summary>
    /// Builds the options from the stored map properties. The two CanChange flags depend on the
    /// caller's department from the security context.
    /// </summary>
    private async Task<GetMapSharingOptionsContract> GetMapSharingOptionsContractAsync(Guid mapId)
    {
        var mapProperties = await mapSubservice.GetMapPropertiesAsync(mapId);

        return new GetMapSharingOptionsContract
        {
            CanChange = GetCanChangeOptions(mapProperties),
            MapId = mapId,
            StreamingMode = mapProperties.StreamingMode,
            IsAccessibleInOtherDepartments = mapProperties.IsAccessibleInOtherDepartments,
            IsPublicationToArcgisEnabled = mapProperties.IsPublicationToArcgisEnabled,
            PublicationToArcgisPortalGroupsIds = mapProperties.PublicationToArcgisPortalGroupsIds,
            PublicationToArcgisPortalItemName = mapProperties.PublicationToArcgisPortalItemName,
            CanChangeIsAccessibleInOtherDepartments = GetCanChangeIsAccessibleToOtherDepartments(mapProperties)
        };
    }

    /// <summary>
    /// Applies sharing options received as an event. Unlike UpdateMapSharingOptionsAsync, it runs
    /// no permission or write-access checks and does not call PublishUpdateMapPropertiesEvent.
    /// </summary>
    public async Task UpdateMapSharingOptionsAsyncFromEvent(UpdateMapSharingOptionsContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        await SwitchMapStreamingMode(contract.MapId!.Value, contract.StreamingMode!.Value);

        // Properties are read after the streaming-mode switch, so they reflect the state after
        // that switch.
        var mapProperties = await mapSubservice.GetMapPropertiesAsync(contract.MapId!.Value);

        var missionDetails = await missionRepository.GetFirstOrDefaultAsync(x => x.Id == mapProperties.MissionId && x.IsActive == true);

        // Viewers are removed only when the mission is active and has a main department, the map
        // is accessible to other departments now, and the contract turns that off.
        if (missionDetails?.MainDepartmentStationId != null && mapProperties.IsAccessibleInOtherDepartments && !contract.IsAccessibleInOtherDepartments)
        {
            var mapViewersIds = mapSessionManager.GetAllMapViewers(mapProperties.MissionId, mapProperties.Id, mapProperties.SiteId);

            if (mapViewersIds.Any())
            {
                var allSessions = await userSessionManager.GetUsersSessions();

                // Selects viewers whose session department differs from the mission's main
                // department. The query is lazy and is evaluated again by the loop, Any and
                // Select.
                var userSessions = allSessions
                    .Where(x => x.DepartmentStationId != missionDetails.MainDepartmentStationId && mapViewersIds.Contains(x.UserId));

                foreach (var userSession in userSessions)
                {
                    await mapSessionManager.TryClearMapCurrentViewerId(mapProperties.MissionId, mapProperties.Id, userSession.UserId);
                }

                if (userSessions.Any())
                {
                    await missionMapClientNotifier.SendLostAccessToMapNotification(mapProperties.MissionId,
                                                                               mapProperties.Id,
                                                                               mapProperties.Name,
                                                                               userSessions.Select(x => x.UserId));
                }
            }
        }

        // Name is kept unchanged. The cross-department flag is taken from the contract only when
        // the caller may change it; otherwise the stored value is written back.
        await mapSubservice.UpdateMapPropertiesAsync(new UpdateMapPropertiesDto
        {
            MapId = mapProperties.Id,
            Name = mapProperties.Name,
            IsAccessibleInOtherDepartments = GetCanChangeIsAccessibleToOtherDepartments(mapProperties)
                ? contract.IsAccessibleInOtherDepartments
                : mapProperties.IsAccessibleInOtherDepartments,
            IsPublicationToArcgisEnabled = contract.IsPublicationToArcgisEnabled,
            PublicationToArcgisPortalGroupsIds = contract.PublicationToArcgisPortalGroupsIds,
            PublicationToArcgisPortalItemName = contract.PublicationToArcgisPortalItemName
        });

        await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId, null);
    }

    /// <summary>
    /// Validated counterpart of UpdateMapSharingOptionsAsyncFromEvent. It requires edit and stream
    /// permission plus Allowed write access, and also publishes the update for synchronization
    /// before notifying mission clients.
    /// </summary>
    public async Task<OperationResultContract> UpdateMapSharingOptionsAsync(UpdateMapSharingOptionsContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        if (!await userMapPermissionsService.CanEditMapAsync(contract.MapId!.Value, true))
        {
            throw new ForbiddenOperationException();
        }

        if (!await userMapPermissionsService.CanStreamMapAsync(contract.MapId!.Value))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(contract.MapId!.Value) != MapWriteAccessStatus.Allowed)
        {
            throw new ForbiddenOperationException();
        }

        await SwitchMapStreamingMode(contract.MapId!.Value, contract.StreamingMode!.Value);

        var mapProperties = await mapSubservice.GetMapPropertiesAsync(contract.MapId!.Value);

        var missionDetails = await missionRepository.GetFirstOrDefaultAsync(x => x.Id == mapProperties.MissionId && x.IsActive == true);

        // The eviction check uses only the stored flag and the contract; the permission for
        // changing the flag is applied later, when the new value is written.
        if (missionDetails?.MainDepartmentStationId != null && mapProperties.IsAccessibleInOtherDepartments && !contract.IsAccessibleInOtherDepartments)
        {
            var mapViewersIds = mapSessionManager.GetAllMapViewers(mapProperties.MissionId, mapProperties.Id, mapProperties.SiteId);

            if (mapViewersIds.Any())
            {
                var allSessions = await userSessionManager.GetUsersSessions();

                // For example, with main department 3, a viewer whose session has department 8 is
                // cleared and notified, while a viewer in department 3 keeps access.
                var userSessions = allSessions
                    .Where(x => x.DepartmentStationId != missionDetails.MainDepartmentStationId && mapViewersIds.Contains(x.UserId));

                foreach (var userSession in userSessions)
                {
                    await mapSessionManager.TryClearMapCurrentViewerId(mapProperties.MissionId, mapProperties.Id, userSession.UserId);
                }

                if (userSessions.Any())
                {
                    await missionMapClientNotifier.SendLostAccessToMapNotification(mapProperties.MissionId,
                                                                               mapProperties.Id,
                                                                               mapProperties.Name,
                                                                               userSessions.Select(x => x.UserId));
                }
            }
        }

        await mapSubservice.UpdateMapPropertiesAsync(new UpdateMapPropertiesDto
        {
            MapId = mapProperties.Id,
            Name = mapProperties.Name,
            IsAccessibleInOtherDepartments = GetCanChangeIsAccessibleToOtherDepartments(mapProperties)
                ? contract.IsAccessibleInOtherDepartments
                : mapProperties.IsAccessibleInOtherDepartments,
            IsPublicationToArcgisEnabled = contract.IsPublicationToArcgisEnabled,
            PublicationToArcgisPortalGroupsIds = contract.PublicationToArcgisPortalGroupsIds,
            PublicationToArcgisPortalItemName = contract.PublicationToArcgisPortalItemName
        });
        // The contract is published as received, together with the mission and site taken from the
        // stored properties.
        await mapSynchronizationSubservice.PublishUpdateMapPropertiesEvent(contract, mapProperties.MissionId, mapProperties.SiteId);

        await missionMapClientNotifier.SendMapListChanged(mapProperties.MissionId, null);
        return new OperationResultContract(success: true, message: "");
    }

    /// <summary>
    /// The factory picks a strategy for the target mode; that strategy alone performs the switch
    /// for the given map.
    /// </summary>
    public async Task SwitchMapStreamingMode(Guid mapId, MapStreamingMode newStreamingMode)
    {
        var streamingModeSwitchingStrategy = streamingModeSwitchingStrategyFactory.Create(newStreamingMode);
        await streamingModeSwitchingStrategy.SwitchMapStreamingModeAsync(mapId);
    }

    /// <summary>
    /// Reading a linked map needs only read permission on it, but the caller must be able to edit
    /// the host map and hold write access on it.
    /// </summary>
    public async Task<IEnumerable<GetMapElementStateContract>> GetLinkedMapElementsAsync(Guid mapId, Guid linkedMapId)
    {
        if (!await userMapPermissionsService.CanReadMapAsync(linkedMapId))
        {
            throw new ForbiddenOperationException();
        }

        if (!await userMapPermissionsService.CanEditMapAsync(mapId, true))
        {
            throw new ForbiddenOperationException();
        }

        if (await mapWriteAccessManager.GetWriteAccessStatusAsync(mapId) != MapWriteAccessStatus.Allowed)
        {
            throw new ForbiddenOperationException();
        }

        var mapElementsDtos = await mapStateFacade.GetCurrentMapElementsAsync(linkedMapId);

        return mapElementsDtos
            .Select(e => e.ToContract())
            .ToList();
    }

    /// <summary>
    /// Cancels the caller's pending takeover request. A request can be cancelled only while the map
    /// has an existing current user; otherwise false is returned without calling the request
    /// service.
    /// </summary>
    public async Task<OperationResultContract> CancelTakeoverRequest(Guid mapId)
    {
        if (!await userMapPermissionsService.CanEditMapAsync(mapId, false))
        {
            throw new ForbiddenOperationException();
        }

        var mapCurrentUserData = await mapSessionManager.GetMapCurrentUser(mapId);
        // The current user's session gives the requester id, and the map's current user is passed
        // as the holder whose request is cancelled.
        var requestingUserId = (await userSessionManager.GetCurrentUserSession()).UserId;

        var result = false;
        if (mapCurrentUserData is ExistingMapCurrentUserContract existingMapCurrentUser)
        {
            result = await mapOvertakingRequestService.TryCancelRequest(mapId, existingMapCurrentUser.CurrentUserId, requestingUserId);
        }

        return new(result, "");
    }

    /// <summary>
    /// True when the caller's department created the map or owns the mission, when the map is
    /// accessible to other departments, or when it has no creator department. For example, creator
    /// 5, mission 7 and caller 7 give true through the mission check.
    /// </summary>
    private bool GetCanChangeOptions(MapPropertiesDto mapProperties)
    {
        return mapProperties.CreatorDepartmentId == securityContextProvider.Get().DepartmentStationId ||
            mapProperties.MissionDepartmentId == securityContextProvider.Get().DepartmentStationId ||
            mapProperties.IsAccessibleInOtherDepartments ||
            mapProperties.CreatorDepartmentId == null;
    }

    /// <summary>
    /// Stricter than GetCanChangeOptions: only the creator's department, or a map with no creator
    /// department, may change cross-department access. With creator 5, mission 7 and caller 7 this
    /// gives false, so the stored flag is kept.
    /// </summary>
    private bool GetCanChangeIsAccessibleToOtherDepartments(MapPropertiesDto mapProperties)
    {
        return mapProperties.CreatorDepartmentId == securityContextProvider.Get().DepartmentStationId ||
            mapProperties.CreatorDepartmentId == null;
    }
}
