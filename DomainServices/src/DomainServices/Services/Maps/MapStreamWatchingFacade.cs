/*
 * Serves the read-only viewing of a map's live stream. Each watching entry point first requires
 * CanWatchMapStreamAsync for the map and throws ForbiddenOperationException otherwise.
 * GetMapForWatchingAsync combines the access manager's status with the map's stream flag. Only
 * when the result is Allowed does it record the user as current viewer, notify mission clients if
 * that record changed, and return the map state together with the elements of every linked map.
 * GetMapForTacticalMovieAsync loads the same data without that gate. GetLinkedMapElementsAsync
 * serves one linked map's elements, and ExitWatchingAsync clears the viewer record.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.State;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Interfaces.Maps.State;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Maps
{
    internal class MapStreamWatchingFacade : IMapStreamWatchingFacade
    {
        private readonly IUserMapPermissionsService userMapPermissionsService;
        private readonly IMapStreamAccessManager mapStreamAccessManager;
        private readonly IMapSubservice mapSubservice;
        private readonly IMapStateFacade mapStateFacade;
        private readonly IOpenMapLimitService openMapLimitService;
        private readonly IMapSessionManager mapSessionManager;
        private readonly IUserSessionManager userSessionManager;
        private readonly IMissionMapClientNotifier missionMapClientNotifier;

        public MapStreamWatchingFacade(
            IUserMapPermissionsService userMapPermissionsService,
            IMapStreamAccessManager mapStreamAccessManager,
            IMapSubservice mapSubservice,
            IMapStateFacade mapStateFacade,
            IOpenMapLimitService openMapLimitService,
            IMapSessionManager mapSessionManager,
            IUserSessionManager userSessionManager,
            IMissionMapClientNotifier missionMapClientNotifier)
        {
            this.userMapPermissionsService = userMapPermissionsService;
            this.mapStreamAccessManager = mapStreamAccessManager;
            this.mapSubservice = mapSubservice;
            this.mapStateFacade = mapStateFacade;
            this.openMapLimitService = openMapLimitService;
            this.mapSessionManager = mapSessionManager;
            this.userSessionManager = userSessionManager;
            this.missionMapClientNotifier = missionMapClientNotifier;
        }

        /// <summary>
        /// Steps run in this order: permission, open-map limit, access status, then stream flag. A
        /// disabled stream overrides whatever the access manager returned. For example, Allowed
        /// plus HasStreamEnabledAsync false gives Result Denied, and MapState is never assigned.
        /// </summary>
        public async Task<GetMapForWatchingResultContract> GetMapForWatchingAsync(Guid mapId)
        {
            bool canWatchMapStream = await this.userMapPermissionsService.CanWatchMapStreamAsync(mapId);

            if (!canWatchMapStream)
            {
                throw new global::Common.Exceptions.ForbiddenOperationException();
            }

            await openMapLimitService.VerfiyOpenMapsLimit();

            var mapStreamAccessStatus = mapStreamAccessManager.GetStreamAccessStatus(mapId);

            // This is awaited after the status is read, so it can only downgrade the status to
            // Denied, never upgrade it.
            var mapStreamEnabled = await mapSubservice.HasStreamEnabledAsync(mapId);
            if (!mapStreamEnabled)
            {
                mapStreamAccessStatus = MapStreamAccessStatus.Denied;
            }

            var result = new GetMapForWatchingResultContract
            {
                Result = mapStreamAccessStatus,
            };

            // Any status other than Allowed returns at once with just Result set. No viewer
            // session is touched and no state is loaded.
            if (mapStreamAccessStatus == MapStreamAccessStatus.Allowed)
            {
                // trigger map user data update if operation was successful
                var userSession = await userSessionManager.GetCurrentUserSession();
                var viewerMapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, false);
                // GetValueOrDefault turns a missing SiteId or CurrentMissionId into Guid.Empty.
                // The notification goes only when TrySetMapCurrentViewerId returns true, and it
                // targets the mission taken from the map properties, not the session's mission.
                if (await mapSessionManager.TrySetMapCurrentViewerId(userSession.SiteId.GetValueOrDefault(), userSession.CurrentMissionId.GetValueOrDefault(), mapId, userSession.UserId, viewerMapProperties.IsMapSupportingGeolocation))
                {
                    await missionMapClientNotifier.SendMapListChanged(viewerMapProperties.MissionId);
                }

                // get map state
                var mapStateDto = await mapStateFacade.GetCurrentStateAsync(mapId);
                var linkedMapsElements = new List<GetMapElementsContract>();
                // Linked maps are read one after another with sequential awaits. Each becomes a
                // GetMapElementsContract keyed by the linked map's id, and no linked maps gives an
                // empty list.
                foreach (var linkedMap in mapStateDto.LinkedMaps)
                {
                    var linkedMapElements = await mapStateFacade.GetCurrentMapElementsAsync(linkedMap.Id);
                    linkedMapsElements.Add(new GetMapElementsContract
                    {
                        MapId = linkedMap.Id,
                        MapElements = linkedMapElements.Select(e => e.ToContract()).ToList()
                    });
                }

                // The main map's state and the collected linked-map elements are merged into the
                // one contract returned to the caller.
                result.MapState = mapStateDto.ToContract(linkedMapsElements);
            }

            return result;
        }

        /// <summary>
        /// This path shares the permission and limit checks but does not consult
        /// HasStreamEnabledAsync. It also does not branch on the access status: the viewer record,
        /// notification and full state load run whatever Result holds.
        /// </summary>
        public async Task<GetMapForWatchingResultContract> GetMapForTacticalMovieAsync(Guid mapId)
        {
            bool canWatchMapStream = await userMapPermissionsService.CanWatchMapStreamAsync(mapId);
            if (!canWatchMapStream)
            {
                throw new global::Common.Exceptions.ForbiddenOperationException();
            }

            await openMapLimitService.VerfiyOpenMapsLimit();

            var mapStreamAccessStatus = mapStreamAccessManager.GetStreamAccessStatus(mapId);

            // Result reports the access manager's status as returned, with no stream-flag
            // downgrade.
            var result = new GetMapForWatchingResultContract
            {
                Result = mapStreamAccessStatus,
            };

            // trigger map user data update if operation was successful
            var userSession = await userSessionManager.GetCurrentUserSession();
            var viewerMapProperties = await mapSubservice.GetMapPropertiesAsync(mapId, false);
            if (await mapSessionManager.TrySetMapCurrentViewerId(userSession.SiteId.GetValueOrDefault(), userSession.CurrentMissionId.GetValueOrDefault(), mapId, userSession.UserId, viewerMapProperties.IsMapSupportingGeolocation))
            {
                await missionMapClientNotifier.SendMapListChanged(viewerMapProperties.MissionId);
            }

            // get map state
            var mapStateDto = await mapStateFacade.GetCurrentStateAsync(mapId);
            var linkedMapsElements = new List<GetMapElementsContract>();
            foreach (var linkedMap in mapStateDto.LinkedMaps)
            {
                var linkedMapElements = await mapStateFacade.GetCurrentMapElementsAsync(linkedMap.Id);
                linkedMapsElements.Add(new GetMapElementsContract
                {
                    MapId = linkedMap.Id,
                    MapElements = linkedMapElements.Select(e => e.ToContract()).ToList()
                });
            }

            result.MapState = mapStateDto.ToContract(linkedMapsElements);

            return result;
        }

        /// <summary>
        /// The caller's permission is checked against mapId, not linkedMapId. Access to the linked
        /// map is then granted only through its link to mapId.
        /// </summary>
        public async Task<IEnumerable<GetMapElementStateContract>> GetLinkedMapElementsAsync(Guid mapId, Guid linkedMapId)
        {
            bool canWatchMapStream = await userMapPermissionsService.CanWatchMapStreamAsync(mapId);

            if (!canWatchMapStream)
            {
                throw new global::Common.Exceptions.ForbiddenOperationException();
            }

            mapStreamAccessManager.GetStreamAccessStatus(mapId);

            await mapSubservice.HasStreamEnabledAsync(mapId);

            var linkedMaps = await mapStateFacade.GetLinkedMapsAsync(mapId);
            // If linkedMapId is not among mapId's linked maps, the call is forbidden. This stops
            // the watch permission on one map from exposing the elements of an unrelated map.
            if (!linkedMaps.Any(m => m.Id == linkedMapId))
            {
                throw new global::Common.Exceptions.ForbiddenOperationException();
            }

            var mapElements = await mapStateFacade.GetCurrentMapElementsAsync(linkedMapId);

            // ToList materializes the converted elements before they are returned.
            return mapElements.Select(e => e.ToContract()).ToList();
        }

        /// <summary>
        /// Unlike the entry points, this runs no permission check. It uses the session's
        /// CurrentMissionId, or Guid.Empty when that is null, both to clear the viewer record and
        /// to address the notification. Clients are notified only when something was actually
        /// cleared.
        /// </summary>
        public async Task<OperationResultContract> ExitWatchingAsync(Guid mapId)
        {
            var currentUser = await userSessionManager.GetCurrentUserSession();
            var success = await mapSessionManager.TryClearMapCurrentViewerId(currentUser.CurrentMissionId.GetValueOrDefault(), mapId, currentUser.UserId);
            if (success)
            {
                await missionMapClientNotifier.SendMapListChanged(currentUser.CurrentMissionId.GetValueOrDefault());
            }

            // The contract carries the TryClear result, so false means no viewer record was
            // removed.
            return new OperationResultContract(success);
        }
    }
}
