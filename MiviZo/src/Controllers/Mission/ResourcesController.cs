/*
 * Serves the HTTP API under api/missions/resources for mission resources: list, map, cockpit and
 * usage lookups, create, edit and delete, mission and FMS status changes, grouping,
 * smart-sense-and-rescue data, and video stream and MACS map calls. Most actions bind route, query
 * or body values and pass them to one injected domain service. They then wrap the service result
 * in a 200 response, so the controller keeps no state beyond its service references. A few write
 * actions first read the current license and throw LicenseFeatureIsDisabledException before
 * calling any service when the request needs a feature the license lacks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.RestApi.Interfaces;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Contracts.Messages;
using Contracts.Resources.BranemexLive;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Resources;
using DomainServices.Contracts.Resources.BranemexLive;
using DomainServices.Contracts.Resources.Form;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Resources.BranemexLive;
using DomainServices.Interfaces.Security.Licenses;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission
{
    /// <summary>
    /// The prefix is shared by every action below, and output is JSON.
    /// HasLicenseFeature("Resources") sits on the class, and some actions add
    /// HasLicenseFeature("ResourcesGroups") on top of it.
    /// </summary>
    [Route("api/missions/resources")]
    [Produces("application/json")]
    [HasLicenseFeature("Resources")]
    public class ResourcesController : Controller
    {
        private readonly IMissionResourceService missionResourceService;
        private readonly IResourceStatusService resourceStatusService;
        private readonly IResourceGroupService resourceGroupService;
        private readonly IResourceQueryingService resourceQueryingService;
        private readonly ILicenseManager licenseManager;
        private readonly IResourceSSRDataService resourceSSRDataService;
        /// <summary>
        /// branemexLiveApiClient and liveApiService have the same interface type. Only the
        /// stream-token action uses branemexLiveApiClient; the archive, one-time-link and MACS
        /// actions use liveApiService.
        /// </summary>
        private readonly IBranemexLiveApiService branemexLiveApiClient;
        private readonly IBranemexLiveApiSwitchCameraClient branemexLiveApiSwitchCameraClient;
        private readonly IBranemexLiveApiService liveApiService;
        private readonly IMissionResourceStreamService missionResourceStreamService;

        /// <summary>
        /// Every dependency arrives through dependency injection and is kept for the life of the
        /// controller instance. Assignments go by name, so the parameter order does not have to
        /// match the field order, and no argument is checked for null.
        /// </summary>
        public ResourcesController(
            IMissionResourceService missionResourceService,
            IResourceStatusService resourceStatusService,
            IResourceGroupService resourceGroupService,
            IResourceQueryingService resourceQueryingService,
            ILicenseManager licenseManager,
            IResourceSSRDataService resourceSSRDataService,
            IBranemexLiveApiService branemexLiveApiClient,
            IBranemexLiveApiSwitchCameraClient branemexLiveApiSwitchCameraClient,
            IMissionResourceStreamService missionResourceStreamService,
            IBranemexLiveApiService liveApiService)
        {
            this.missionResourceService = missionResourceService;
            this.resourceStatusService = resourceStatusService;
            this.resourceGroupService = resourceGroupService;
            this.resourceQueryingService = resourceQueryingService;
            this.licenseManager = licenseManager;
            this.resourceSSRDataService = resourceSSRDataService;
            this.branemexLiveApiClient = branemexLiveApiClient;
            this.branemexLiveApiSwitchCameraClient = branemexLiveApiSwitchCameraClient;
            this.missionResourceStreamService = missionResourceStreamService;
            this.liveApiService = liveApiService;
        }

        /// <summary>
        /// The route has no placeholders, so all four values bind from the query string. A request
        /// without isGroupingResource passes false to the service.
        /// </summary>
        [HttpGet]
        [Route("marker")]
        public async Task<IActionResult> GetByResourceAndMissionId(Guid resourceId, Guid missionId, Guid mapId,
            bool isGroupingResource = false)
        {
            // The awaited marker is returned as is inside a 200. A null result still produces a
            // 200 with an empty body, not a 404.
            return Ok(await resourceQueryingService.GetResourceMarkerById(resourceId, missionId,
                mapId, isGroupingResource));
        }

        /// <summary>
        /// With no template of its own, GET api/missions/resources reaches this action. The search
        /// contract is filled by model binding from the request values, which on a GET means the
        /// query string.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Get(GetResourceListSearchContract getResourcesForListSearchContract)
        {
            var resources = await resourceQueryingService.GetResources(getResourcesForListSearchContract);
            return Ok(resources);
        }

        /// <summary>
        /// missionResourceId comes from the path segment, and the stream service's answer is passed
        /// through unchanged.
        /// </summary>
        [HttpGet("stream-information/{missionResourceId}")]
        public async Task<IActionResult> GetStreamInformation(Guid missionResourceId)
        {
            var result = await missionResourceStreamService.Get(missionResourceId);
            return Ok(result);
        }

        /// <summary>
        /// The service gets null for both the group template id and the third argument, so only the
        /// resource id and the optional currentMissionId narrow the lookup. Example: GET
        /// usage-information/{id}?currentMissionId={m} sends (id, null, null, m).
        /// </summary>
        [HttpGet("usage-information/{resourceId}")]
        public async Task<IActionResult> GetUsageInformation(Guid resourceId, [FromQuery] Guid? currentMissionId = null)
        {
            var usageInformation =
                await resourceQueryingService.GetUsageInformation(resourceId, null, null, currentMissionId);

            return Ok(usageInformation);
        }
        
        /// <summary>
        /// This overload differs only by the extra route segment. The segment is always present in
        /// this template, so the nullable group template id is normally filled, while the third
        /// argument stays null.
        /// </summary>
        [HttpGet("usage-information/{resourceId}/{resourceGroupTemplteId}")]
        public async Task<IActionResult> GetUsageInformation(Guid resourceId,Guid? resourceGroupTemplteId, [FromQuery] Guid? currentMissionId = null)
        {
            var usageInformation =
                await resourceQueryingService.GetUsageInformation(resourceId, resourceGroupTemplteId, null, currentMissionId);

            return Ok(usageInformation);
        }

        /// <summary>
        /// POST is used so the list of mission resource ids can travel in the request body. An
        /// empty array goes to the service unchanged.
        /// </summary>
        [HttpPost("usage-information-list")]
        public async Task<IActionResult> GetUsageInformationList([FromBody] IEnumerable<Guid> missionResourceIds)
        {
            var usageInformation = await resourceQueryingService.GetUsageInformation(missionResourceIds);

            return Ok(usageInformation);
        }

        /// <summary>
        /// serviceType, phrase and mapId bind from the query. When they are omitted, phrase arrives
        /// as null, mapId as Guid.Empty and serviceType as the enum's zero value, and the service
        /// receives those defaults.
        /// </summary>
        [HttpGet("{missionId:Guid}/for-map")]
        public async Task<IActionResult> GetForMap(Guid missionId,
            [FromQuery] ResourceServicesEnum serviceType,
            [FromQuery] string phrase,
            [FromQuery] Guid mapId)
        {
            var resources = await resourceQueryingService.GetResourcesForMap(missionId, serviceType, phrase, mapId);
            return Ok(resources);
        }

        /// <summary>
        /// This has the same C# name as the list action above, but the route is for-map-single. It
        /// returns one entry picked by missionResourceId instead of filtering by type and phrase.
        /// </summary>
        [HttpGet("{missionId:Guid}/for-map-single")]
        public async Task<IActionResult> GetForMap(Guid missionId, [FromQuery] Guid mapId,
            [FromQuery] Guid missionResourceId)
        {
            var resource = await resourceQueryingService.GetResourceForMap(missionId, mapId, missionResourceId);
            return Ok(resource);
        }

        /// <summary>
        /// This is the preconfigured counterpart of for-map. It takes no mapId, so only mission,
        /// service type and search phrase reach the service.
        /// </summary>
        [HttpGet("{missionId:Guid}/preconfigured/for-map")]
        public async Task<IActionResult> GetPreconfiguredForMap(Guid missionId,
            [FromQuery] ResourceServicesEnum serviceType, [FromQuery] string phrase)
        {
            var resources =
                await resourceQueryingService.GetPreconfiguredResourcesForMap(missionId, serviceType, phrase);
            return Ok(resources);
        }

        [HttpGet("{missionId:Guid}/preconfigured/for-map-single")]
        public async Task<IActionResult> GetPreconfiguredForMap(Guid missionId, [FromQuery] Guid resourceId)
        {
            // The single preconfigured lookup is keyed by resourceId from the query string.
            var resource = await resourceQueryingService.GetPreconfiguredResourceForMap(missionId, resourceId);
            return Ok(resource);
        }

        /// <summary>
        /// The group variant asks the group service, not the querying service. The query value
        /// named resourceId is passed as the second argument to GetResourceGroupTemplateById.
        /// </summary>
        [HttpGet("{missionId:Guid}/preconfigured/for-map-group")]
        public async Task<IActionResult> GetPreconfiguredGroupForMap(Guid missionId, [FromQuery] Guid resourceId)
        {
            var resourceGroup = await resourceGroupService.GetResourceGroupTemplateById(missionId, resourceId);
            return Ok(resourceGroup);
        }

        [HttpGet("{missionId:Guid}/for-cockpit")]
        public async Task<IActionResult> GetForCockpit(Guid missionId)
        {
            var resources = await resourceQueryingService.GetResourcesForCockpit(missionId);
            return Ok(resources);
        }

        /// <summary>
        /// monitoringId comes from the path while missionId and excludeId come from the query. The
        /// service takes missionId first, so the order here differs from the parameter list, and
        /// excludeId is null when omitted.
        /// </summary>
        [HttpGet("monitoringId/{monitoringId}")]
        public async Task<IActionResult> GetResourcesByMonitoringId(string monitoringId, Guid missionId,
            Guid? excludeId)
        {
            var resources =
                await missionResourceService.GetDeviceUsagesByMonitoringId(missionId, monitoringId, excludeId);
            return Ok(resources);
        }

        /// <summary>
        /// The whole request contract is bound from the query string because of FromQuery. The form
        /// contract built by the status service is returned inside a 200.
        /// </summary>
        [HttpGet("mission-status/form")]
        public async Task<ActionResult<ChangeResourcesMissionStatusFormContract>> GetChangeMissionStatusForm(
            [FromQuery] GetChangeResourcesMissionStatusFormContract contract)
        {
            var resources = await resourceStatusService.GetChangeMissionStatusForm(contract);
            return Ok(resources);
        }


        [HttpGet("smart-sense-and-rescue/{missionResourceId}")]
        public async Task<ActionResult<MissionResourceSSRDataFormContract>> GetSSRData(Guid missionResourceId)
        {
            // Reads the smart-sense-and-rescue form data for one mission resource.
            var data = await resourceSSRDataService.GetData(missionResourceId);
            return Ok(data);
        }


        /// <summary>
        /// A single PUT both creates and updates the data, since the service method is an upsert.
        /// Its operation result is returned as the body.
        /// </summary>
        [HttpPut("smart-sense-and-rescue")]
        public async Task<ActionResult<OperationResultContract>> SaveSSRData(
            [FromBody] MissionResourceSSRDataAddEditContract data)
        {
            var result = await resourceSSRDataService.UpsertSSRData(data);
            return Ok(result);
        }

        /// <summary>
        /// Supplies the form for adding resources to a mission, and GetEditForm below supplies the
        /// one for editing a single resource.
        /// </summary>
        [HttpGet("form/{missionId:Guid}")]
        public async Task<IActionResult> GetForm(Guid missionId)
        {
            var form = await missionResourceService.GetForm(missionId);
            return Ok(form);
        }

        /// <summary>
        /// The body decides which service pages the results. Example: FilterOnlyGroupedResources =
        /// true returns a page of resource group templates, and false returns a page of individual
        /// resources, both with the same filter contract.
        /// </summary>
        [HttpPost("infinit-load")]
        public async Task<IActionResult> GetPaged([FromBody] GetResourceSearchContract resourceFilterContract)
        {
            if (resourceFilterContract.FilterOnlyGroupedResources)
            {
                return Ok(await resourceGroupService.GetPagedResourceGroupTemplates(resourceFilterContract));
            }
            else
            {
                return Ok(await resourceQueryingService.GetPagedResources(resourceFilterContract));
            }
        }
        
        [HttpGet("form/{missionId:Guid}/resource/{resourceId:Guid}")]
        public async Task<IActionResult> GetEditForm(Guid missionId, Guid resourceId)
        {
            var form = await missionResourceService.GetEditForm(missionId, resourceId);
            return Ok(form);
        }

        /// <summary>
        /// Device lists are looked up for a single resource here, and for a group template in the
        /// next action, which also needs the ResourcesGroups feature.
        /// </summary>
        [HttpGet("devices/{resourceId:Guid}")]
        public async Task<IActionResult> GetDevices(Guid resourceId)
        {
            var devices = await missionResourceService.GetDevicesByResourceId(resourceId);
            return Ok(devices);
        }

        [HttpGet("groupTemplateDevices/{resourceGroupTemplateId:Guid}")]
        [HasLicenseFeature("ResourcesGroups")]
        public async Task<IActionResult> GetGroupTemplateDevices(Guid resourceGroupTemplateId)
        {
            var devices = await missionResourceService.GetDevicesByResourceGroupTemplateId(resourceGroupTemplateId);
            return Ok(devices);
        }

        /// <summary>
        /// All three values come from the query. missionId and excludeResourceDeviceId may be left
        /// out and then reach the service as null, and the service's answer is returned as JSON.
        /// </summary>
        [HttpGet("opta-already-used")]
        public async Task<IActionResult> OptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceDeviceId)
        {
            var isOptaAlreadyUsed = await missionResourceService.IsOptaAlreadyUsed(opta, missionId, excludeResourceDeviceId);
            return Ok(isOptaAlreadyUsed);
        }

        /// <summary>
        /// Like Get, this GET fills its search contract from the query string through model
        /// binding.
        /// </summary>
        [HttpGet("mission-status-resources")]
        public async Task<IActionResult> GetResourcesByMissionStatus(GetResourceStatusSearchContract getResourceStatusSearchContract)
        {
            var resources = await resourceQueryingService.GetResourcesByMissionStatus(getResourceStatusSearchContract);
            return Ok(resources);
        }

        [HttpGet("details/{missionId:Guid}")]
        public async Task<IActionResult> GetMissionResources(Guid missionId)
        {
            var resources = await resourceQueryingService.GetMissionResourcesByMissionId(missionId);
            return Ok(resources);
        }

        /// <summary>
        /// The summary and the two FMS queries below take their filter contracts the same way. The
        /// FMS history is keyed by a single mission resource id in the path.
        /// </summary>
        [HttpGet("summary")]
        public async Task<IActionResult> GetSummary(GetResourceSummarySearchContract contract)
        {
            var resources = await missionResourceService.GetSummary(contract);
            return Ok(resources);
        }

        [HttpGet("resources-fms")]
        public async Task<IActionResult> GetResourcesFMS(GetResourcesFMSSearchContract contract)
        {
            var resources = await missionResourceService.GetResourcesFMS(contract);
            return Ok(resources);
        }

        [HttpGet("resources-fms-history/{missionResourceId:Guid}")]
        public async Task<IActionResult> GetMissionResourceFMSHistory(Guid missionResourceId)
        {
            var resources = await missionResourceService.GetMissionResourceFMSHistory(missionResourceId);
            return Ok(resources);
        }

        /// <summary>
        /// Returns the dialog form for building a resource group and is gated by ResourcesGroups in
        /// addition to the class feature.
        /// </summary>
        [HttpGet("group-form")]
        [HasLicenseFeature("ResourcesGroups")]
        public async Task<ActionResult<MissionResourceGroupDialogFormContract>> GetGroupForm()
        {
            var data = await resourceGroupService.GetGroupForm();
            return Ok(data);
        }

        /// <summary>
        /// The Guid constraint stops a non-GUID single segment from matching this action.
        /// </summary>
        [HttpGet("{id:Guid}")]
        public async Task<IActionResult> GetResourceById(Guid id)
        {
            return Ok(await resourceQueryingService.GetResourceById(id));
        }

        /// <summary>
        /// The id and the flag share one path segment joined by a literal ampersand, for example
        /// missionResourceDetails/{guid}&amp;true. The service call is synchronous, and a null
        /// result becomes 404.
        /// </summary>
        [HttpGet("missionResourceDetails/{id:Guid}&{isMultiMissionActive:bool}")]
        public IActionResult GetMissionResourceDetailsById(Guid id, bool isMultiMissionActive)
        {
            var resource = missionResourceService.GetById(id, isMultiMissionActive);
            if (resource == null)
            {
                return NotFound();
            }

            return Ok(resource);
        }

        /// <summary>
        /// resourceName, serviceType and excludeResourceId come from the query. excludeResourceId
        /// is null when omitted, and the service's answer is returned as JSON.
        /// </summary>
        [HttpGet("name-and-servicetype-already-used")]
        public async Task<IActionResult> IsNameAndServiceTypeAlreadyUsed(string resourceName,
            ResourceServicesEnum serviceType, Guid? excludeResourceId)
        {
            var isNameAndServiceTypeAlreadyUsed = await resourceQueryingService.IsNameAndServiceTypeAlreadyUsed(resourceName,
                serviceType, excludeResourceId);
            return Ok(isNameAndServiceTypeAlreadyUsed);
        }

        /// <summary>
        /// The license is read on every call. Example: a body with HasExtendedViewPropertiesSet =
        /// true under a license whose ResourcesExtendedView is false throws before Add runs, so
        /// nothing is added; with the flag false the license value is not consulted.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<AddResourcesResultContract>> Post([FromBody] AddResourcesContract addResourceContracts)
        {
            var licence = await licenseManager.GetLicense();
            if (addResourceContracts.HasExtendedViewPropertiesSet && !licence.Features.ResourcesExtendedView)
            {
                throw new LicenseFeatureIsDisabledException("ResourcesExtendedView");
            }
            var result = await missionResourceService.Add(addResourceContracts);
            return Ok(result);
        }

        /// <summary>
        /// This uses the same extended-view license rule as Post, applied before Edit. missionId
        /// comes from the path and the edited resource data from the body.
        /// </summary>
        [HttpPut("{missionId:Guid}")]
        public async Task<ActionResult<EditResourceResultContract>> Put(Guid missionId, [FromBody] EditResourceInputContract addEditResourceContract)
        {
            var licence = await licenseManager.GetLicense();
            if (addEditResourceContract.HasExtendedViewPropertiesSet && !licence.Features.ResourcesExtendedView)
            {
                throw new LicenseFeatureIsDisabledException("ResourcesExtendedView");
            }
            var result = await missionResourceService.Edit(missionId, addEditResourceContract);
            return Ok(result);
        }

        /// <summary>
        /// The ResourcesMessages license check applies only when SendMessage is true, so a status
        /// change without a message goes through regardless of that feature. On success the
        /// response is an empty 200.
        /// </summary>
        [HttpPatch("mission-status")]
        public async Task<IActionResult> ChangeMissionStatus([FromBody] ChangeResourcesMissionStatusContract contract)
        {
            var licence = await licenseManager.GetLicense();
            if (contract.SendMessage && !licence.Features.ResourcesMessages)
            {
                throw new LicenseFeatureIsDisabledException("ResourcesMessages");
            }
            await resourceStatusService.ChangeMissionStatus(contract);
            return Ok();
        }

        /// <summary>
        /// Unlike the mission-status change, this action requires ResourcesMessages on every call,
        /// because the request always sends a note.
        /// </summary>
        [HttpPatch("videodokumentation")]
        public async Task<IActionResult> SendVideoDokumentation([FromBody] SendVideoDokumentationMessageContract contract)
        {
            var licence = await licenseManager.GetLicense();
            if (!licence.Features.ResourcesMessages)
            {
                throw new LicenseFeatureIsDisabledException("ResourcesMessages");
            }
            await resourceStatusService.SendVideoDokumentationNote(contract);
            return Ok();
        }

        [HttpPost("dispatch-note")]
        public async Task<IActionResult> SendDispatchNote(
            [FromBody] SendDispatchNoteContract contract)
        {
            // The dispatch note is handed straight to the status service, and the response is an
            // empty 200.
            await resourceStatusService.SendDispatchNote(contract);
            return Ok();
        }
        
        /// <summary>
        /// The alarm date change and the mission time reset both return the service result as the
        /// body.
        /// </summary>
        [HttpPatch("alarm-date")]
        public async Task<IActionResult> EditAlarmDate(
            [FromBody] MissionResourceAlarmDateContract contract)
        {
            var result = await missionResourceService.EditAlarmDate(contract);
            return Ok(result);
        }

        [HttpPatch("reset-mission-time/{missionResourceId:Guid}")]
        public async Task<IActionResult> ResetMissionTime(Guid missionResourceId)
        {
            var result = await missionResourceService.ResetMissionTime(missionResourceId);
            return Ok(result);
        }

        [HttpPatch("fms")]
        public async Task<IActionResult> ChangeFMSStatus(
            [FromBody] ChangeResourcesFMSContract contract)
        {
            // The second argument is false here. The fms-IgnorePermission action below is
            // identical except that it passes true.
            var result = await missionResourceService.ChangeFMSStatus(contract, false);
            return Ok(result);
        }

        [HttpPatch("fms-IgnorePermission")]
        public async Task<IActionResult> ChangeFMSStatusIgnorePermission(
            [FromBody] ChangeResourcesFMSContract contract)
        {
            var result = await missionResourceService.ChangeFMSStatus(contract, true);
            return Ok(result);
        }

        /// <summary>
        /// Ungroup takes the mission resource id from the path and needs ResourcesGroups. Group and
        /// ExpandGroup below need the same feature and take their contracts from the body.
        /// </summary>
        [HttpPatch("ungroup/{missionResourceId:Guid}")]
        [HasLicenseFeature("ResourcesGroups")]
        public async Task<ActionResult<OperationResultContract>> Ungroup(Guid missionResourceId)
        {
            var result = await resourceGroupService.Ungroup(missionResourceId);

            return Ok(result);
        }

        [HttpDelete("{missionResourceId:Guid}")]
        public async Task<ActionResult<OperationResultContract>> Delete(Guid missionResourceId, bool forceDelete)
        {
            // forceDelete binds from the query and is false when omitted. It is forwarded with the
            // id, and the service's operation result becomes the body.
            var result = await missionResourceService.Delete(missionResourceId, forceDelete);

            return Ok(result);
        }

        [HttpPost("group")]
        [HasLicenseFeature("ResourcesGroups")]
        public async Task<IActionResult> Group([FromBody] GroupResourceContract resourceGroup)
        {
            return Ok(await resourceGroupService.Create(resourceGroup));
        }

        [HttpPost("expand-group")]
        [HasLicenseFeature("ResourcesGroups")]
        public async Task<IActionResult> ExpandGroup([FromBody] ExpandGroupContract expandGroupContract)
        {
            return Ok(await resourceGroupService.Expand(expandGroupContract));
        }

        [HttpPost("smart-sense-and-rescue-start/{missionResourceId:Guid}")]
        public async Task<ActionResult<OperationResultContract>> StartSSR(Guid missionResourceId)
        {
            // Starting, stopping and force-stopping smart-sense-and-rescue each call their own SSR
            // service method with the same mission resource id and return its operation result.
            var result = await resourceSSRDataService.StartSSR(missionResourceId);

            return Ok(result);
        }

        [HttpPost("smart-sense-and-rescue-stop/{missionResourceId:Guid}")]
        public async Task<ActionResult<OperationResultContract>> StopSSR(Guid missionResourceId)
        {
            var result = await resourceSSRDataService.StopSSR(missionResourceId);

            return Ok(result);
        }

        [HttpPost("smart-sense-and-rescue-force-stop/{missionResourceId:Guid}")]
        public async Task<ActionResult<OperationResultContract>> ForceStopSSR(Guid missionResourceId)
        {
            var result = await resourceSSRDataService.ForceStopSSR(missionResourceId);

            return Ok(result);
        }

        /// <summary>
        /// telemetryId and the optional excludeResourceId come from the query, and the awaited
        /// answer is returned directly inside Ok.
        /// </summary>
        [HttpGet("telemetry-id-already-used")]
        public async Task<IActionResult> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId)
        {
            return Ok(await missionResourceService.IsTelemetryIdAlreadyUsed(telemetryId, excludeResourceId));
        }

        /// <summary>
        /// PUT on the mission resource path hides that resource's SSR person-found markers through
        /// the SSR service and returns its result.
        /// </summary>
        [HttpPut("{missionResourceId}/smart-sense-and-rescue-clear-markers")]
        public async Task<IActionResult> HideAllMissionResourceSSRMarkers(Guid missionResourceId)
        {
            var result = await resourceSSRDataService.HideMultipleSSRPersonFoundMarkers(missionResourceId);
            return Ok(result);
        }

        /// <summary>
        /// The action returns the token contract itself instead of an IActionResult, so the
        /// framework serializes it with status 200. The query url is copied into a new request
        /// contract.
        /// </summary>
        [HttpGet("branemexlive-stream-token")]
        public async Task<BranemexLiveStreamTokenContract> GetBranemexLiveStreamToken([FromQuery] string url)
        {
            return await branemexLiveApiClient.GetToken(new GetBranemexLiveStreamTokenContract { Url = url });
        }

        [HttpPost("branemexlive-switch-stream-camera")]
        public async Task<IActionResult> BranemexLiveSwitchStreamCamera([FromBody] BranemexLiveSwitchStreamCameraContract contract)
        {
            // The camera switch contract from the body is passed to the switch-camera client, and
            // its response is returned as is.
            var res = await branemexLiveApiSwitchCameraClient.SwitchCamera(contract);

            return Ok(res);
        }

        [HttpPost("branemexlive-stream-archive")]
        public async Task<IActionResult> GetBranemexLiveArchive([FromBody] Contracts.Resources.BranemexLive.BranemexLiveVodsRequest contract)
        {
            // The service returns a tuple that is deconstructed here. Both parts are copied into
            // the response contract, so a failed lookup still returns 200 with Success false in
            // the body.
            var (Response, Success) = await liveApiService.GetVodByStreamIds(contract);

            return Ok(new Contracts.Resources.BranemexLive.BranemexLiveResponseContract<List<Contracts.Resources.BranemexLive.BranemexLiveVodsContract>>()
            {
                Response = Response,
                Success = Success
            });
        }

        [HttpPost("branemexlive-get-stream/{videoSourceId}/{streamId}")]
        public async Task<IActionResult> GetBranemexLiveArchiveStream([FromRoute] string videoSourceId, [FromRoute] string streamId)
        {
            // Both ids come from the path. The one-time stream link and its success flag are
            // wrapped in the same response contract shape, with a string payload.
            var (Response, Success) = await liveApiService.GetOneTimeStreamLink(videoSourceId, streamId);

            return Ok(new Contracts.Resources.BranemexLive.BranemexLiveResponseContract<string>()
            {
                Response = Response,
                Success = Success
            });
        }
        
        [HttpPost("branemexlive-get-download/{videoSourceId}/{streamId}")]
        public async Task<IActionResult> GetBranemexLiveArchiveDownloadLink([FromRoute] string videoSourceId, [FromRoute] string streamId)
        {
            // This mirrors the stream-link action but asks for a one-time download link, again
            // reporting failure through Success rather than the HTTP status.
            var (Response, Success) = await liveApiService.GetOneTimeDownloadLink(videoSourceId, streamId);

            return Ok(new Contracts.Resources.BranemexLive.BranemexLiveResponseContract<string>()
            {
                Response = Response,
                Success = Success
            });
        }

        /// <summary>
        /// The route segment binds to ResourceMissionStatusEnum. The status service is called
        /// synchronously, and its working statuses are returned inside a 200.
        /// </summary>
        [HttpGet("working-statuses-for-mission-Status/{missionStatus}")]
        public async Task<ActionResult<ResourceWorkingStatusResourceContract>> GetWorkingStatusesForMissionStatus(
            ResourceMissionStatusEnum missionStatus)
        {
            return Ok(resourceStatusService.GetWorkingStatuses(missionStatus));
        }

        [HttpGet("{missionId:Guid}/macs-resources")]
        public async Task<IActionResult> GetMacsResources(Guid missionId)
        {
            // Lists MACS resources for a mission through the stream service. The MACS map actions
            // below all go through liveApiService instead.
            return Ok(await missionResourceStreamService.GetMacsResourcesAsync(missionId));
        }

        [HttpGet("macs-maps/{resourceId:Guid}")]
        public async Task<IActionResult> GetMacsMaps(Guid resourceId)
        {
            return Ok(await liveApiService.GetMacsMaps(resourceId));
        }

        /// <summary>
        /// The map contract from the body is passed to SetMacsMap, and the service answer is
        /// returned.
        /// </summary>
        [HttpPost("macs-maps/create")]
        public async Task<IActionResult> CreateMacsMap([FromBody] MacsMapContract request)
        {
            return Ok(await liveApiService.SetMacsMap(request));
        }

        [HttpGet("macs-maps/{resourceId:Guid}/sensors")]
        public async Task<IActionResult> GetMacsDroneSensors(Guid resourceId)
        {
            return Ok(await liveApiService.GetDroneSensors(resourceId));
        }

        /// <summary>
        /// The resource id and map name both come from the path. The map name is a plain string
        /// segment with no constraint.
        /// </summary>
        [HttpGet("macs-maps/{resourceId:Guid}/sensors-settings/{mapName}")]
        public async Task<IActionResult> GetMacsSensorSettings(Guid resourceId, string mapName)
        {
            return Ok(await liveApiService.GetMacsSensorSettings(resourceId, mapName));
        }

        [HttpPost("macs-maps/{resourceId:Guid}/clear/{mapName}")]
        public async Task<IActionResult> ClearMacsMap(Guid resourceId, string mapName)
        {
            // Clearing uses POST and deletion uses DELETE. Both address the map by resource id and
            // name, and each returns its service answer.
            return Ok(await liveApiService.ClearMacsMap(resourceId, mapName));
        }

        [HttpDelete("macs-maps/{resourceId:Guid}/delete/{mapName}")]
        public async Task<IActionResult> DeleteMacsMap(Guid resourceId, string mapName)
        {
            return Ok(await liveApiService.DeleteMacsMap(resourceId, mapName));
        }
    }
}
