using MiviZo.ArcgisTokenService;
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Contracts.Maps;
using DomainServices.Contracts.Administration.DefaultMapSettings;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Alarms;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.MapSettings;
using DomainServices.Contracts.Maps.Operations;
using DomainServices.Contracts.Maps.State;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Services.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Maps
{
    /// <summary>
    /// Every endpoint needs an authenticated user and the TacticalMap licence feature. Rights
    /// checks on each endpoint are added on top of these where they are declared.
    /// </summary>
    [Authorize]
    [ApiController]
    [Route("api/map")]
    [HasLicenseFeature("TacticalMap")]
    public class MapController : Controller
    {
        /// <summary>
        /// Each facade and service is injected by the container and used as given. The controller
        /// keeps no state of its own between requests.
        /// </summary>
        private readonly IMapFacade mapFacade;
        private readonly IMapEditingFacade mapEditingFacade;
        private readonly IMapStreamWatchingFacade mapStreamWatchingFacade;
        private readonly IMapEventFacade mapEventFacade;
        private readonly IArcgisTokenService arcgisTokenService;
        private readonly IMapAlarmService mapAlarmService;
        private readonly IMapSettingService mapSettingService;
        private readonly IMapStreamingRequestService mapStreamingRequestService;
        private readonly ILicenseCulVerificationService licenseCulVerificationService;
        private readonly IMapStreamLayerService mapStreamLayerService;
        private readonly ICulOvertakingRequestService culOvertakingRequestService;

        public MapController(IMapFacade mapFacade,
            IMapEditingFacade mapEditingFacade,
            IMapStreamWatchingFacade mapStreamWatchingFacade,
            IMapEventFacade mapEventFacade,
            IArcgisTokenService arcgisTokenService,
            IMapAlarmService mapAlarmService,
            IMapSettingService mapSettingService,
            IMapStreamingRequestService mapStreamingRequestService,
            ILicenseCulVerificationService licenseCulVerificationService,
            IMapStreamLayerService mapStreamLayerService,
            ICulOvertakingRequestService culOvertakingRequestService)
        {
            this.mapFacade = mapFacade;
            this.mapEditingFacade = mapEditingFacade;
            this.mapStreamWatchingFacade = mapStreamWatchingFacade;
            this.mapEventFacade = mapEventFacade;
            this.arcgisTokenService = arcgisTokenService;
            this.mapAlarmService = mapAlarmService;
            this.mapSettingService = mapSettingService;
            this.mapStreamingRequestService = mapStreamingRequestService;
            this.licenseCulVerificationService = licenseCulVerificationService;
            this.mapStreamLayerService = mapStreamLayerService;
            this.culOvertakingRequestService = culOvertakingRequestService;
        }

        /// <summary>
        /// Returns the status of every map in the mission. The edited and deleted lists below are
        /// separate queries, not filters on this result.
        /// </summary>
        [HttpGet("all/{missionId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<IEnumerable<MapStatusResultContract>>> GetAll(Guid missionId)
        {
            var maps = await this.mapFacade.GetAllInMissionAsync(missionId);
            return Ok(maps);
        }

        /// <summary>
        /// Retrieves a collection of maps that were edited by the current user for a specific mission.
        /// </summary>
        /// <param name="missionId">The unique identifier of the mission to retrieve edited maps for.</param>
        /// <returns>
        /// An HTTP 200 OK response containing collection of <see cref="MapStatusResultContract"/> objects 
        /// representing maps that the current user has edited in the specified mission. 
        /// The response may contain empty collection if no edited maps are found.
        /// </returns>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Read"/>.
        /// </remarks>
        [HttpGet("all-edited/{missionId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<IEnumerable<MapStatusResultContract>>> GetAllEdited(Guid missionId)
        {
            var maps = await this.mapFacade.GetAllEditedByCurrentUserAsync(missionId);
            return Ok(maps);
        }

        /// <summary>
        /// Lists deleted maps so they can be restored through RestoreMap. Deleting and restoring
        /// both need DeleteTaticalMap, but listing needs only ViewTaticalMap.
        /// </summary>
        [HttpGet("all-deleted/{missionId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<IActionResult> GetAllDeleted(Guid missionId)
        {
            return Ok(await this.mapFacade.GetAllDeletedInMissionAsync(missionId));
        }

        /// <summary>
        /// Watching a stream needs only ViewTaticalMap. Editing goes through GetForEditing, which
        /// needs EditTaticalMap.
        /// </summary>
        [HttpGet("{mapId}/stream")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<GetMapForWatchingResultContract>> GetForWatching(Guid mapId)
        {
            var contract = await this.mapStreamWatchingFacade.GetMapForWatchingAsync(mapId);
            return Ok(contract);
        }

        /// <summary>
        /// This returns the same contract type as GetForWatching but takes its data from a separate
        /// facade method.
        /// </summary>
        [HttpGet("{mapId}/tactical-movie")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<GetMapForWatchingResultContract>> GetForTacticalMovie(Guid mapId)
        {
            var contract = await mapStreamWatchingFacade.GetMapForTacticalMovieAsync(mapId);
            return Ok(contract);
        }

        /// <summary>
        /// This uses the watching facade. GetLinkedMapElements uses the editing facade for the same
        /// kind of data.
        /// </summary>
        [HttpGet("{mapId}/stream/linked-map-elements/{linkedMapId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<IEnumerable<GetMapElementStateContract>>> GetStreamLinkedMapElements(Guid mapId, Guid linkedMapId)
        {
            var mapElements = await this.mapStreamWatchingFacade.GetLinkedMapElementsAsync(mapId, linkedMapId);
            return Ok(mapElements);
        }

        /// <summary>
        /// Leaves a watching session. It does not end an editing session, which ExitEditing
        /// handles.
        /// </summary>
        [HttpPost("{mapId}/stream/exit")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<OperationResultContract>> ExitWatching(Guid mapId)
        {
            var result = await this.mapStreamWatchingFacade.ExitWatchingAsync(mapId);
            return Ok(result);
        }

        [HttpGet("{mapId}/sharing-options")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult> GetSharingOptions(Guid mapId)
        {
            var result = await mapEditingFacade.GetMapSharingOptionsAsync(mapId);
            return Ok(result);
        }

        /// <summary>
        /// Updates the sharing config options for a specific map
        /// </summary>
        /// <param name="contract">The updated map sharing config</param>
        /// <returns>an OK result if the sharing options were updated successfully</returns>
        [HttpPut("{mapId}/sharing-options")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult> UpdateSharingOptions(UpdateMapSharingOptionsContract contract)
        {
            var result = await mapEditingFacade.UpdateMapSharingOptionsAsync(contract);
            return Ok(result);
        }

        /// <summary>
        /// This has no HasAnyActiveRight attribute, unlike GetForEditing. Access is checked only by
        /// the class-level Authorize and licence feature attributes.
        /// </summary>
        [HttpGet("switch/{mapId}")]
        public async Task<ActionResult<RequestMapForEditingResultContract>> GetForEditingSubsequent(Guid mapId)
        {
            var contract = await this.mapEditingFacade.RequestMapForEditingSubsequentAsync(mapId);
            return Ok(contract);
        }

        /// <summary>
        /// Like the switch endpoint, this carries only the class-level Authorize and licence
        /// feature checks.
        /// </summary>
        [HttpGet("refresh/{mapId}")]
        public async Task<ActionResult<RequestMapForEditingResultContract>> GetForRefreshSubsequent(Guid mapId)
        {
            var contract = await this.mapEditingFacade.RequestMapForRefreshSubsequentAsync(mapId);
            return Ok(contract);
        }

        /// <summary>
        /// Requests the map for editing under EditTaticalMap. Whether another user keeps or loses
        /// the map is decided by the facade.
        /// </summary>
        [HttpGet("{mapId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<RequestMapForEditingResultContract>> GetForEditing(Guid mapId)
        {
            var contract = await this.mapEditingFacade.RequestMapForEditingAsync(mapId);
            return Ok(contract);
        }

        [HttpGet("{mapId}/linked-map-elements/{linkedMapId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<IEnumerable<GetMapElementStateContract>>> GetLinkedMapElements(Guid mapId, Guid linkedMapId)
        {
            var mapElements = await this.mapEditingFacade.GetLinkedMapElementsAsync(mapId, linkedMapId);
            return Ok(mapElements);
        }

        [HttpGet("{mapId}/status")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<ActionResult<MapStatusResultContract>> GetMapStatus(Guid mapId)
        {
            // This passes forSubsequentRequest false because it is the first status query. The
            // switch and refresh endpoints use separate facade methods for follow-up requests.
            var result = await this.mapFacade.GetMapStatusAsync(mapId);
            return Ok(result);
        }

        [HttpPost("{mapId}/exit")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<OperationResultContract>> ExitEditing(Guid mapId)
        {
            // The literal true is passed through as given to the editing facade.
            var result = await this.mapEditingFacade.ExitEditingAsync(mapId, true);
            return Ok(result);
        }

        [HttpPost("create-new-map")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<CreateMapResultContract>> CreateNewMap(CreateMapContract contract)
        {
            // The literal true is passed through as given to CreateMapAsync.
            var result = await this.mapFacade.CreateMapAsync(contract, true);
            return Ok(result);
        }

        [HttpPut("names")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<OperationResultContract>> UpdateMapNames(UpdateMapNamesContract contract)
        {
            var result = await mapFacade.UpdateMapNamesAsync(contract);
            return Ok(result);
        }

        /// <summary>
        /// DeleteMap and RestoreMap share DeleteTaticalMap, so any user who can delete a map can
        /// also restore it.
        /// </summary>
        [HttpDelete("{mapId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Delete)]
        public async Task<ActionResult<OperationResultContract>> DeleteMap(Guid mapId)
        {
            var result = await this.mapFacade.DeleteMapAsync(mapId);
            return Ok(result);
        }

        [HttpPut("{mapId}/restore")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Delete)]
        public async Task<IActionResult> RestoreMap(Guid mapId)
        {
            return Ok(await this.mapFacade.RestoreMapAsync(mapId));
        }

        [HttpPost("{mapId}/commit")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<OperationResultContract>> Commit(Guid mapId)
        {
            // Commits the changes made in the current editing session.
            var result = await this.mapEditingFacade.CommitChangesAsync(mapId);
            return Ok(result);
        }

        [HttpPut("{mapId}/viewport-parameters")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<OperationResultContract>> UpdateViewportParameters(StoreMapOperationContract contract)
        {
            // The event type is fixed here by the route, so a client cannot use this endpoint to
            // record any other kind of map event.
            var mapEvent = contract.ToEventContract(MapEventType.UpdateViewportParameters);

            try
            {
                var result = await this.mapEventFacade.AddEventAsync(mapEvent);
                return Ok(result);
            }
            catch (ForbiddenOperationException)
            {
                return Ok(new OperationResultContract(false, "Map is no longer being edited by this user."));
            }
        }

        [HttpPut("{mapId}/weather-info")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<OperationResultContract>> UpdateWeatherInfo(StoreMapOperationContract contract)
        {
            // This uses the same event path as the viewport update but does not catch
            // ForbiddenOperationException. Here that exception reaches the normal error handling
            // instead of becoming a result object.
            var mapEvent = contract.ToEventContract(MapEventType.UpdateWeatherInfo);
            var result = await this.mapEventFacade.AddEventAsync(mapEvent);
            return Ok(result);
        }

        [HttpGet("{mapId}/viewport-parameters/last")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<GetLastEventResultContract>> GetLastViewportParametersEvent(Guid mapId)
        {
            // The event type decides which kind of last event is fetched. The weather endpoint
            // below differs only in this value.
            var result = await this.mapEventFacade.GetLastMapEventAsync(new GetLastMapEventContract
            {
                MapId = mapId,
                EventType = MapEventType.UpdateViewportParameters,
            });

            // The facade result is returned as is, not wrapped in Ok, so the ActionResult
            // conversion gives a 200 with the same body.
            return result;
        }

        [HttpGet("{mapId}/weather-info/last")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<GetLastEventResultContract>> GetLastWeatherInfoEvent(Guid mapId)
        {
            var result = await this.mapEventFacade.GetLastMapEventAsync(new GetLastMapEventContract
            {
                MapId = mapId,
                EventType = MapEventType.UpdateWeatherInfo,
            });

            return result;
        }

        /// <summary>
        /// This answers a takeover request through the editing facade. The cul-overtaking endpoints
        /// use a separate request service.
        /// </summary>
        [HttpPost("{mapId}/overtaking-response")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<OperationResultContract>> RespondMapOvertakingRequest(RespondMapRequestContract contract)
        {
            var result = await mapEditingFacade.RespondMapOvertakingRequestAsync(contract);
            return Ok(result);
        }

        /// <summary>
        /// The next map number comes back as a string. It is returned as given, without parsing.
        /// </summary>
        [HttpGet("next-map-number/{missionId}")]
        public async Task<ActionResult<string>> GetNextMapNumber(Guid missionId)
        {
            var result = await mapFacade.GetNextMapNumber(missionId);
            return Ok(result);
        }

        [HttpGet("default-settings")]
        public async Task<ActionResult<DefaultMapSettingsContract>> GetDefaultMapSettings()
        {
            var result = await this.mapFacade.GetDefaultMapSettings();
            return Ok(result);
        }

        /// <summary>
        /// The timeout comes from the map-service token service and is meant for client-side
        /// requests.
        /// </summary>
        [HttpGet("get-request-timeout-in-milliseconds")]
        public async Task<ActionResult<int>> GetRequestTimeout()
        {
            var requestTimeout = await arcgisTokenService.GetRequestTimeoutInMilliseconds();
            return Ok(requestTimeout);
        }

        /// <summary>
        /// GenerateArcgisToken creates a token with default settings. RefreshArcgisToken is a
        /// separate call. Neither endpoint needs a permission right beyond the class-level checks.
        /// </summary>
        [HttpGet("generate-arcgis-token")]
        public async Task<ActionResult<ArcgisTokenContract>> GenerateArcgisToken()
        {
            var token = await arcgisTokenService.GenerateTokenWithDefaultSettings();
            return Ok(token);
        }

        [HttpGet("refresh-arcgis-token")]
        public async Task<IActionResult> RefreshArcgisToken()
        {
            return Ok(await arcgisTokenService.RefreshArcgisToken());
        }

        [HttpGet("crisis-alarm")]
        public async Task<IActionResult> GetCrisisAlarm()
        {
            return Ok(await mapAlarmService.GetCrisisAlarm());
        }

        /// <summary>
        /// Crisis alarms are set and revoked with PATCH. Briefing and press alarms use POST to set
        /// and DELETE to revoke.
        /// </summary>
        [HttpPatch("set-crisis-alarm")]
        public async Task<IActionResult> SetCrisisAlarm([FromBody] SetCrisisAlarmContract setCrisisAlarmContract)
        {
            return Ok(await mapAlarmService.SetCrisisAlarm(setCrisisAlarmContract));
        }

        [HttpPatch("revoke-crisis-alarm")]
        public async Task<IActionResult> RevokeCrisisAlarm()
        {
            // Revoke takes no id, so it acts on the one current crisis alarm that the service
            // tracks.
            return Ok(await mapAlarmService.RevokeCrisisAlarm());
        }

        [HttpGet("briefing-alarm")]
        public async Task<IActionResult> GetBriefingAlarm()
        {
            return Ok(await mapAlarmService.GetBriefingAlarm());
        }

        [HttpPost("set-briefing-alarm")]
        public async Task<IActionResult> SetBriefingAlarm([FromBody] SetBriefingAlarmContract setBriefingAlarmContract)
        {
            return Ok(await mapAlarmService.SetBriefingAlarm(setBriefingAlarmContract));
        }

        [HttpDelete("revoke-briefing-alarm")]
        public async Task<IActionResult> RevokeBriefingAlarm()
        {
            // Revoke takes no body and acts on the current briefing alarm.
            return Ok(await mapAlarmService.RevokeBriefingAlarm());
        }

        [HttpGet("press-conference-alarm")]
        public async Task<IActionResult> GetPressConferenceAlarm()
        {
            return Ok(await mapAlarmService.GetPressConferenceAlarm());
        }

        [HttpPost("set-press-conference-alarm")]
        public async Task<IActionResult> SetPressConferenceAlarm([FromBody] SetPressConferenceAlarmContract setPressConferenceContract)
        {
            return Ok(await mapAlarmService.SetPressConferenceAlarm(setPressConferenceContract));
        }

        [HttpDelete("revoke-press-conference-alarm")]
        public async Task<IActionResult> RevokePressConferenceAlarm()
        {
            // Revoke takes no body and acts on the current press conference alarm.
            return Ok(await mapAlarmService.RevokePressConferenceAlarm());
        }

        /// <summary>
        /// The name is checked through the facade, and the result is returned as a 200 response.
        /// </summary>
        [HttpPost("validate-name")]
        public async Task<IActionResult> ValidateMapName(ValidateMapNameContract validateNameContract)
        {
            return Ok(await mapFacade.ValidateMapName(validateNameContract));
        }

        [HttpGet("first-available/{missionId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> GetFirstAvailableMap(Guid missionId)
        {
            // The editing facade chooses which map in the mission is returned.
            var result = await mapEditingFacade.GetFirstAvailableMap(missionId);
            return Ok(result);
        }

        [HttpPost("{mapId}/overtaking-cancel")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> CancelTakeover(Guid mapId)
        {
            // Cancels the caller's takeover request for this map through the editing facade.
            var result = await mapEditingFacade.CancelTakeoverRequest(mapId);
            return Ok(result);
        }

        /// <summary>
        /// Retrieves a specific map setting by its type for the specified map.
        /// </summary>
        /// <param name="mapId">The unique identifier of the map to retrieve settings for.</param>
        /// <param name="settingType">The type of map setting to retrieve.</param>
        /// <returns>
        /// An HTTP 200 OK response containing the requested map setting.
        /// </returns>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Read"/>.
        /// </remarks>
        [HttpGet("{mapId}/settings/{settingType}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<IActionResult> GetMapSetting(Guid mapId, MapSettingEnum settingType)
        {
            // The setting type is bound from the route as a MapSettingEnum value, so only names or
            // values of that enum can be used.
            var contract = new GetMapSettingContract { MapId = mapId, SettingType = settingType };
            var result = await mapSettingService.GetMapSettingAsync(contract);
            return Ok(result);
        }

        /// <summary>
        /// Adds a new map setting or updates an existing one for the specified map.
        /// </summary>
        /// <param name="contract">
        /// The contract containing the details of the map setting to add or update.
        /// </param>
        /// <returns>
        /// An HTTP 200 OK response containing the result of adding or updating the map setting.
        /// </returns>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Write"/>.
        /// </remarks>
        [HttpPut("settings")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> AddOrUpdateMapSetting(MapSettingContract contract)
        {
            // One call both adds and updates a setting, so the client does not need to know
            // whether the setting already exists.
            var result = await mapSettingService.AddOrUpdateMapSettingAsync(contract);
            return Ok(result);
        }

        /// <summary>
        /// Retrieves the departments available in the specified mission's map layers.
        /// </summary>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Read"/>.
        /// </remarks>
        /// <param name="mapId">Unique identifier for the map</param>
        /// <param name="missionId">Unique identifier for the mission</param>
        /// <returns>
        /// An 200 OK response containing the available departments.
        /// </returns>
        [HttpGet("{mapId}/mission-map-layers/{missionId}/departments")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<IActionResult> GetDepartmentsForMissionMapLayers(Guid mapId, Guid missionId)
        {
            // The departments come from the map layers of the given mission on the given map.
            var departments = await mapFacade.GetDepartmentsForMissionMapLayersAsync(mapId, missionId);
            return Ok(departments);
        }

        /// <summary>
        /// Retrieves all map layers included in the specified mission on a given map, across all departments.
        /// </summary>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Read"/>.
        /// </remarks>
        /// <param name="mapId">Unique identifier for the map.</param>
        /// <param name="missionId">Unique identifier for the mission.</param>
        /// <param name="sortingFilter">Sorting options for the result.</param>
        /// <returns>An 200 OK response containing the map layers for all departments within the selected mission.</returns>
        [HttpGet("{mapId}/mission-map-layers/{missionId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<IActionResult> GetAllMissionMapLayers(Guid mapId, Guid missionId, [FromQuery] SortingFilterContract sortingFilter)
        {
            // Passing null as the department asks for layers across all departments. The route
            // below passes a specific department id into the same call.
            var mapLayers = await mapFacade.GetMissionMapLayersAsync(mapId, missionId, null, sortingFilter);
            return Ok(mapLayers);
        }

        /// <summary>
        /// Retrieves all map layers included in the specified mission for a particular department.
        /// </summary>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Read"/>.
        /// </remarks>
        /// <param name="mapId">Unique identifier for the map.</param>
        /// <param name="missionId">Unique identifier for the mission.</param>
        /// <param name="departmentId">Unique identifier for the department.</param>
        /// <param name="sortingFilter">Sorting options for the result.</param>
        /// <returns>An 200 OK response containing the map layers for the selected department within the specified mission.</returns>
        [HttpGet("{mapId}/mission-map-layers/{missionId}/{departmentId}")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Read)]
        public async Task<IActionResult> GetDepartmentMissionMapLayers(Guid mapId, Guid missionId, Guid departmentId, [FromQuery] SortingFilterContract sortingFilter)
        {
            // This is the same call as GetAllMissionMapLayers, but the department id from the
            // route narrows the result to one department.
            var mapLayers = await mapFacade.GetMissionMapLayersAsync(mapId, missionId, departmentId, sortingFilter);
            return Ok(mapLayers);
        }

        /// <summary>
        /// Submits a request to join an active streaming session for a specific map as a viewer.
        /// </summary>
        /// <param name="mapId">Unique Id of the map for which the streaming join request is being submitted.</param>
        /// <returns>
        /// An HTTP 200 OK response containing the result of placing the request.
        /// </returns>
        [HttpPost("{mapId}/stream/request")]
        public async Task<IActionResult> AskForStreaming(Guid mapId)
        {
            // The request is placed as a "try". The result reports whether it was added, and does
            // not signal failure through the HTTP status.
            var result = await mapStreamingRequestService.TryAddStreamingRequestAsync(mapId);
            return Ok(result);
        }

        /// <summary>
        /// Responds to a request to view a specific streaming map.
        /// </summary>
        /// <param name="contract">The response to the streaming request.</param>
        [HttpPost("{mapId}/stream/respond")]
        public async Task<IActionResult> RespondMapStreamingRequest(RespondMapRequestContract contract)
        {
            // The answer is taken from the contract body.
            return Ok(await mapStreamingRequestService.RespondMapStreamingRequest(contract));
        }

        [HttpPost("{mapId}/stream/cancel")]
        public async Task<IActionResult> CancelMapStreamingRequest(Guid mapId)
        {
            // Cancels the caller's own streaming request for the map.
            return Ok(await mapStreamingRequestService.TryCancelRequestAsync(mapId));
        }

        [HttpPost("take-away-all")]
        public async Task<IActionResult> TakeAwayAllMapsFormUser()
        {
            // This removes every map held by the current user in one call.
            return Ok(await mapFacade.TakeAwayAllMapsFromUser());
        }

        /// <summary>
        /// Checks the licensing restrictions when dealing with Geomap/Cul licenses,
        /// including whether the current session can take over the specified map.
        /// </summary>
        /// <param name="mapId">The unique identifier of the map for which restrictions are evaluated.</param>
        /// <returns>
        /// An HTTP 200 OK response containing a <see cref="TranslatedOperationResultContract"/> object.
        /// </returns>
        [HttpGet("{mapId}/check-geomap-cul-for-takeover")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<ActionResult<GetLastEventResultContract>> CheckGeomapCulForTakeOver(Guid mapId)
        {
            // This checks the licence limits before a takeover is attempted. The result is sent as
            // a 200 response whether or not the takeover is allowed.
            var result = await licenseCulVerificationService.CanTakeOverMap(mapId);
            return Ok(result);
        }

        /// <summary>
        /// Retrieves the users of Geomap/Cul licenses.
        /// </summary>
        /// <returns>An HTTP 200 OK response containing the users.</returns>
        [HttpGet("geomap-cul-users")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> GetGeomapCulUsers()
        {
            return Ok(await licenseCulVerificationService.GetGeomapCulUsers());
        }

        /// <summary>
        /// Initiates a request to take over an active map editing session from another user.
        /// </summary>
        /// <param name="body">Contains the user Id that will be asked, and the map Id.</param>
        /// <returns>A boolean indicating if the request was successfully placed.</returns>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Write"/>.
        /// </remarks>
        [HttpPost("cul-overtaking/request")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> RequestCulOvertaking([FromBody] CulOvertakingRequestBody body)
        {
            // The caller names the user who is asked to hand over the map. The result is wrapped
            // as an object with a success property, not returned as a bare boolean.
            var success = await culOvertakingRequestService.TryAddRequestAsync(body.RequestedUserId, body.MapId);
            return Ok(new { success });
        }

        /// <summary>
        /// Responds to an incoming takeover request — see <see cref="RequestCulOvertaking"/>.
        /// </summary>
        /// <param name="body">Contains information about the answer.</param>
        /// <returns>A boolean indicating if the response was successfully placed.</returns>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Write"/>.
        /// </remarks>
        [HttpPost("cul-overtaking/response")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> RespondToCulOvertaking([FromBody] CulOvertakingResponseBody body)
        {
            // Only the IsAccepted flag is read from the body. The request being answered is chosen
            // by the service without any id from the client. True calls the accept path and false
            // calls the reject path.
            var success = body.IsAccepted ? await this.culOvertakingRequestService.TryAcceptRequestAsync() : await this.culOvertakingRequestService.TryRejectRequestAsync();
            return Ok(new { success });
        }

        /// <summary>
        /// Cancels a takeover request.
        /// </summary>
        /// <param name="body">Contains the user Id who will be notified.</param>
        /// <returns>A boolean indicating if the request was successfully cancelled.</returns>
        /// <remarks>
        /// Requires <see cref="PermissionRightsEnum.TacticalMap_Write"/>.
        /// </remarks>
        [HttpPost("cul-overtaking/cancel")]
        [HasAnyActiveRight(PermissionRightsEnum.TacticalMap_Write)]
        public async Task<IActionResult> CancelCulOvertaking([FromBody] CulOvertakingCancelBody body)
        {
            // A pending request is identified only by the user who was asked. The map is not part
            // of the cancel body.
            var success = await this.culOvertakingRequestService.TryCancelRequestAsync(body.RequestedUserId);
            return Ok(new { success });
        }

        [HttpGet("geocode-locator-settings")]
        public async Task<IActionResult> GetGeocodeLocatorSettings()
        {
            return Ok(await mapFacade.GetGeocodeLocatorSettingAsync());
        }

        [HttpGet("geometry-service-settings")]
        public async Task<IActionResult> GetGeometryServiceSettings()
        {
            return Ok(await mapFacade.GetGeometryServiceSettingsAsync());
        }

        [HttpGet("daltarix-layers")]
        public async Task<List<ActiveDaltarixLayerContract>> GetDaltarixLayers()
        {
            return await this.mapStreamLayerService.GetActiveDaltarixLayersAsync();
        }

        [HttpGet("daltarix-layer-settings")]
        public async Task<DaltarixLayerSettingsContract> GetDaltarixLayerSettings([FromQuery] Guid? mapId)
        {
            // The map id is optional. Null is passed through to the service unchanged.
            return await this.mapStreamLayerService.GetDaltarixLayerSettingsContract(mapId);
        }

        [HttpGet("stream-layer-elements/{mapId}/{layerType}")]
        public async Task<List<MapStreamLayerEventContract>> GetElementsForMap([FromRoute] Guid mapId, [FromRoute] MapLayerType layerType)
        {
            // The layer type is bound from the route as a MapLayerType value.
            return await this.mapStreamLayerService.GetFeaturesForMap(mapId, layerType);
        }

        [HttpGet("dji-layer-resource-settings/{mapId}")]
        public async Task<List<DjiLayerResourceContract>> GetDjiLayerSettings([FromRoute] Guid mapId)
        {
            // GetDjiLayerSettingsAsync returns a tuple, and only its first item is sent to the
            // client. The other items stay on the server.
            return (await this.mapStreamLayerService.GetDjiLayerSettingsAsync(mapId)).Item1;
        }

        /// <summary>
        /// Represents a body for a CUL overtaking request.
        /// </summary>
        /// <param name="RequestedUserId">The Id of the user that will receive a request from the caller.</param>
        /// <param name="MapId">The Id of the map.</param>
        public record CulOvertakingRequestBody(Guid RequestedUserId, Guid MapId);

        /// <summary>
        /// Represents a body for a CUL overtaking response.
        /// </summary>
        /// <param name="IsAccepted">If the request was accepted.</param>
        public record CulOvertakingResponseBody(bool IsAccepted);

        /// <summary>
        /// Represents a body for canceling a CUL overtaking request.
        /// </summary>
        /// <param name="RequestedUserId">The Id of the user who will be notified.</param>
        public record CulOvertakingCancelBody(Guid RequestedUserId);
    }
}
