/*
 * Exposes the map layer HTTP API as thin actions over three injected services. Every add, update
 * and delete action converts its request contract into a map event tagged with an event type and a
 * layer type, then hands it to the event facade. Reads of predefined, cockpit, hydrant and grid
 * layers, and the offline-file in-use checks, go to the map facade. Predefined layer groups come
 * from the group service. The controller keeps no state between requests beyond these injected
 * references.
 */
using EntityEnums = Common.Enums.EntityEnums;
using Common.Enums.EntityEnums;
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Maps.Events;
using DomainServices.Contracts.Maps.Operations;
using DomainServices.Interfaces.Administration.MapLayers;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;


namespace MiviZo.Controllers.Maps
{
	/// <summary>
	/// The attributes on the class apply to every action, so each call needs an authenticated user
	/// and the licence feature. Actions marked HasAnyRight add a per-right check on top; actions
	/// without it depend only on these class-level checks.
	/// </summary>
	[ApiController]
	[Authorize]
	[Route("api/map-layer")]
	[HasLicenseFeature("TacticalMap")]
	public class MapLayerController
		:	Controller
	{
		/// <summary>
		/// Receives every layer change as an event and also serves the last-event lookup; all add,
		/// update and delete actions write only through this service.
		/// </summary>
		private readonly IMapEventFacade mapEventFacade;
		/// <summary>
		/// Read side for predefined layers and offline-file usage, and the one write path that does
		/// not go through events (adding predefined layers to a map).
		/// </summary>
		private readonly IMapFacade mapFacade;
		/// <summary>
		/// Supplies predefined layer groups, either on their own or for a given map.
		/// </summary>
		private IMapPredefinedLayerGroupService mapPredefinedLayerGroupService;

		/// <summary>
		/// All three services come from dependency injection and are stored without checks.
		/// </summary>
		public MapLayerController(
			IMapEventFacade mapEventFacade,
			IMapFacade mapFacade,
			IMapPredefinedLayerGroupService mapPredefinedLayerGroupService
		)
		{
			this.mapEventFacade = mapEventFacade;
			this.mapFacade = mapFacade;
			this.mapPredefinedLayerGroupService = mapPredefinedLayerGroupService;
		}

		/// <summary>
		/// Route values bind to parameters by name, not by position, so clientId and mapId land
		/// correctly even though the method lists them in the other order.
		/// </summary>
		[HttpGet("{clientId}/last/{mapId}")]
		public async Task<ActionResult<GetLastEventResultContract>> GetLastEvent(Guid mapId, Guid clientId)
		{
			var mapEvent = new GetLastMapLayerEventContract
			{
				MapId = mapId,
				ClientId = clientId,
			};

			var result = await this.mapEventFacade.GetLastMapLayerEventAsync(mapEvent);
			// The contract converts implicitly to ActionResult, which produces a 200 response with
			// the contract as its body.
			return result;
		}

		#region Base Map

		/// <summary>
		/// The base map has only an update endpoint here; it is written as an Update event with the
		/// base map layer type.
		/// </summary>
		[HttpPut("default-base-map")]
		public async Task<ActionResult<OperationResultContract>> UpdateDefaultBaseMapLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.BaseMap);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			// Ok always answers 200, so whatever success or failure the operation result reports
			// travels inside the body, not in the HTTP status. The same holds for every
			// event-writing action below.
			return this.Ok(operationResult);
		}

		#endregion

		#region ArcGIS

		/// <summary>
		/// The add, update and delete actions of this region differ only in HTTP verb and in the
		/// event type passed to ToEventContract. The route and the layer type stay the same, so the
		/// verb alone selects the operation.
		/// </summary>
		[HttpPost("arcgis-portal-layer")]
		public async Task<ActionResult<OperationResultContract>> AddArcGisPortalLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.ArcGisPortal);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("arcgis-portal-layer")]
		public async Task<ActionResult<OperationResultContract>> UpdateArcGisPortalLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.ArcGisPortal);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		/// <summary>
		/// With ApiController, the complex remove contract is bound from the request body even on a
		/// DELETE, so clients must send a body.
		/// </summary>
		[HttpDelete("arcgis-portal-layer")]
		public async Task<ActionResult<OperationResultContract>> DeleteArcGisPortalLayer(StoreMapLayerRemoveOperationContract contract)
		{
			// The remove overload of ToEventContract takes only the layer type, so the event type
			// for a delete is chosen inside that conversion rather than here.
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.ArcGisPortal);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#region ArcGIS group

		/// <summary>
		/// Groups use the same event pipeline as single layers and are told apart only by their own
		/// layer type.
		/// </summary>
		[HttpPost("arcgis-portal-layer-group")]
		public async Task<ActionResult<OperationResultContract>> AddArcGisPortalLayerGroup(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.ArcGisPortalGroup);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("arcgis-portal-layer-group")]
		public async Task<ActionResult<OperationResultContract>> UpdateArcGisPortalLayerGroup(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.ArcGisPortalGroup);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("arcgis-portal-layer-group")]
		public async Task<ActionResult<OperationResultContract>> DeleteArcGisPortalLayerGroup(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.ArcGisPortalGroup);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#region Offline Shapefiles

		/// <summary>
		/// Offline shapefile layers follow the same add, update and delete pattern. Their in-use
		/// check further down uses the same layer type.
		/// </summary>
		[HttpPost("offline-shapefile-layer")]
		public async Task<ActionResult<OperationResultContract>> AddOfflineShapefileLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.ShapefileLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("offline-shapefile-layer")]
		public async Task<ActionResult<OperationResultContract>> UpdateOfflineShapefileLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.ShapefileLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("offline-shapefile-layer")]
		public async Task<ActionResult<OperationResultContract>> DeleteOfflineShapefileLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.ShapefileLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#region Offline KML

		/// <summary>
		/// Offline KML layers mirror the shapefile actions, with the KML layer type.
		/// </summary>
		[HttpPost("offline-kml-layer")]
		public async Task<ActionResult<OperationResultContract>> AddOfflineKmlLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.KmlFileLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("offline-kml-layer")]
		public async Task<ActionResult<OperationResultContract>> UpdateOfflineKmlLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.KmlFileLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("offline-kml-layer")]
		public async Task<ActionResult<OperationResultContract>> DeleteOfflineKmlLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.KmlFileLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#region User layers

		/// <summary>
		/// From this region on, write actions also require the tactical map write right, in
		/// addition to the class-level checks.
		/// </summary>
		[HttpPost("user-layer-group")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> AddUserLayerGroup(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.UserLayerGroup);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("user-layer-group")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> UpdateUserLayerGroup(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.UserLayerGroup);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("user-layer-group")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> DeleteUserLayerGroup(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.UserLayerGroup);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}


		/// <summary>
		/// Individual user layers use the same route shape as user layer groups and differ only by
		/// the layer type.
		/// </summary>
		[HttpPost("user-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> AddUserLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.UserLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("user-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> UpdateUserLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.UserLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("user-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> DeleteUserLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.UserLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#region Predefined Layers

		/// <summary>
		/// Returns every predefined layer the map facade reports for the map, grouped or not,
		/// unlike the combined endpoint below.
		/// </summary>
		[HttpGet("predefined-layers/{mapId}")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> GetMapPredefinedLayers(Guid mapId)
		{
			var layers = await this.mapFacade.GetPredefinedLayersContractAsync(mapId);
			return this.Ok(layers);
		}

		/// <summary>
		/// Needs no map id; the group service is asked only for the groups themselves.
		/// </summary>
		[HttpGet("predefined-layers-groups")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> GetMapPredefinedGroups()
		{
			var groups = await this.mapPredefinedLayerGroupService.GetOnlyGroups();
			return this.Ok(groups);
		}

		/// <summary>
		/// Literal segments take routing precedence, so predefined-layers/hydrants and
		/// predefined-layers/gridLayer never bind "hydrants" or "gridLayer" as a mapId. This action
		/// sits on a separate groups path.
		/// </summary>
		[HttpGet("predefined-layers-groups/{mapId}")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> GetMapPredefinedLayersAndGroups(Guid mapId)
		{
			// The two awaits run one after the other, so the response takes the sum of both lookup
			// times.
			var layers = await this.mapFacade.GetPredefinedLayersContractAsync(mapId);
			var groups = await this.mapPredefinedLayerGroupService.GetAllForMapEidt(mapId);
			// Layers keeps only those with no GroupId. For example, A with no group and B in group
			// g1 gives Layers = [A]. B is not listed in Layers; only the group list from the
			// service is returned for it.
			var contract = new MapPredefinedLayersAndGroupsContract()
			{
				Layers = layers.ToList().Where(x => !x.GroupId.HasValue).ToList(),
				Groups = groups.ToList()
			};
			return this.Ok(contract);
		}

		/// <summary>
		/// Cockpit layers are fetched without a map id.
		/// </summary>
		[HttpGet("predefined-cockpit-layers")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> GetMapPredefinedCockpitLayers()
		{
			var layers = await this.mapFacade.GetPredefinedCockpitLayersContractAsync();
			return this.Ok(layers);
		}

		/// <summary>
		/// Unlike the other writes, this goes straight to the map facade instead of through an
		/// event. The facade's result is returned unchanged with a 200 status.
		/// </summary>
		[HttpPost("predefined-layers")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<IActionResult> AddPredefinedLayersToMap(AddPredefinedLayersContract contract)
		{
			var result = await this.mapFacade.CreatePredefinedLayersForMapAsync(contract);
			return this.Ok(result);
		}

		/// <summary>
		/// The literal route segment outranks the {mapId} template above, so this action is reached
		/// instead of the per-map lookup.
		/// </summary>
		[HttpGet("predefined-layers/hydrants")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> GetHydrantsLayer()
		{
			var layer = await this.mapFacade.GetHydrantsLayerContractAsync();
			return this.Ok(layer);
		}

		/// <summary>
		/// Resolved the same way as the hydrants route; the literal segment wins over {mapId}.
		/// </summary>
		[HttpGet("predefined-layers/gridLayer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> GetGridLayer()
		{
			var layer = await this.mapFacade.GetGridLayerContractAsync();
			return this.Ok(layer);
		}

		/// <summary>
		/// The file name comes from the query string and is passed on as received, with no check
		/// here. The layer type limits the lookup to shapefile layers.
		/// </summary>
		[HttpGet("is-offline-shapefile-layer-in-use")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> CheckIfOfflineShapefileLayerIsInUse([FromQuery] string fileNameWithExtension)
		{
			var isInUse = await this.mapFacade.IsOfflineLayerInUse(EntityEnums.MapLayerType.ShapefileLayer, fileNameWithExtension);
			return this.Ok(isInUse);
		}

		/// <summary>
		/// Same lookup as the shapefile check, scoped to the KML layer type, so a file name is
		/// checked only against layers of that type.
		/// </summary>
		[HttpGet("is-offline-kml-layer-in-use")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Read)]
		public async Task<IActionResult> CheckIfOfflineKmlLayerIsInUse([FromQuery] string fileNameWithExtension)
		{
			var isInUse = await this.mapFacade.IsOfflineLayerInUse(EntityEnums.MapLayerType.KmlFileLayer, fileNameWithExtension);
			return this.Ok(isInUse);
		}

		#endregion

		#region Layers that have Add, Update and Delete in MapLayers controller

		#region DJI

		/// <summary>
		/// This outer region and each of its inner regions repeat the write-right-protected add,
		/// update and delete pattern. Each inner region differs only in its route and its layer
		/// type.
		/// </summary>
		[HttpPost("dji-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> AddDjiLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.DjiLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("dji-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> UpdateDjiLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.DjiLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("dji-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> DeleteDjiLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.DjiLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}
		#endregion

		#region DALTARIX

		/// <summary>
		/// Same three actions as above, but with this region's route and layer type.
		/// </summary>
		[HttpPost("daltarix-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> AddDaltarixLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.DaltarixLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("daltarix-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> UpdateDaltarixLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.DaltarixLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("daltarix-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> DeleteDaltarixLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.DaltarixLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}
		#endregion

		#region MACS

		/// <summary>
		/// Same three actions, with this region's route and layer type.
		/// </summary>
		[HttpPost("macs-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> AddMacsLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.MacsLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("macs-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> UpdateMacsLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.MacsLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("macs-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> DeleteMacsLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.MacsLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#region BOSCH

		/// <summary>
		/// Last set of the same pattern; the delete action again reads its remove contract from the
		/// request body.
		/// </summary>
		[HttpPost("bosch-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> AddBoschLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Add, EntityEnums.MapLayerType.BoschLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpPut("bosch-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> UpdateBoschLayer(StoreMapLayerOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapEventType.Update, EntityEnums.MapLayerType.BoschLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		[HttpDelete("bosch-layer")]
		[HasAnyRight(PermissionRightsEnum.TacticalMap_Write)]
		public async Task<ActionResult<OperationResultContract>> DeleteBoschLayer(StoreMapLayerRemoveOperationContract contract)
		{
			var mapEvent = contract.ToEventContract(EntityEnums.MapLayerType.BoschLayer);
			var operationResult = await this.mapEventFacade.AddEventAsync(mapEvent);
			return this.Ok(operationResult);
		}

		#endregion

		#endregion
	}
}
