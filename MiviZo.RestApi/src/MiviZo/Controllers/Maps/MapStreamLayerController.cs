/*
 * Routes authorized map stream-layer requests to the injected stream-layer service. Each action
 * binds its input from the body, route or query string and forwards it in a single call. The two
 * POST feature actions differ only in which service method they call: one adds or updates, the
 * other adds only when the feature is absent. Delete and cleanup actions await the service and
 * then return a fresh empty operation result, so any failure reaches the caller as an exception
 * rather than inside that result. One action is synchronous because its service call returns a
 * result directly.
 */
#nullable enable
using MiviZo.RestApi.Controllers.Base;
using Common.Extensions;
using Contracts.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Services.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Maps;

[ApiVersion("1.0")]
[Authorize]
[ApiController]
[Route("api/v{version:apiVersion}/rest-api/map/stream-layer")]

public class MapStreamLayerController(IMapStreamLayerService mapStreamLayerService) : BaseRestApiController
{
	private readonly IMapStreamLayerService mapStreamLayerService = mapStreamLayerService;

	[HttpPost("add-or-update")]
	public async Task<AddOperationResultContract> AddOrUpdateLayerFeature([FromBody] MapStreamLayerFeatureContracts mapStreamLayerFeatureFeature)
	{
		var result = await mapStreamLayerService.AddOrUpdateLayerFeature(mapStreamLayerFeatureFeature);
		return result;
	}

	[HttpPost("add-if-not-exists")]
	public async Task<AddOperationResultContract> AddLayerFeature([FromBody] MapStreamLayerFeatureContracts mapStreamLayerFeatureFeature)
	{
		var result = await mapStreamLayerService.AddLayerFeatureIfNotExists(mapStreamLayerFeatureFeature);
		return result;
	}

	/// <summary>
	/// The id here is an external identifier string, not a Guid, and it is passed on as given.
	/// </summary>
	[HttpDelete("delete-by-externalId/{id}")]
	public async Task<OperationResultContract> DeleteByErxternalId([FromRoute] string id)
	{
		await mapStreamLayerService.DeleteLayerFeatureByExternalId(id);
		return new OperationResultContract();
	}

	[HttpGet("dji-layer-resource-settings/{mapId}")]
	public async Task<List<DjiLayerResourceContract>> GetDjiLayerSettings([FromRoute] Guid mapId)
	{
		// The service returns a tuple; only its first element, the settings list, is sent to the
		// client and the second is discarded.
		var (settings, _) = await mapStreamLayerService.GetDjiLayerSettingsAsync(mapId);
		return settings;
	}

	[HttpGet("daltarix-layers")]
	public async Task<List<ActiveDaltarixLayerContract>> GetDaltarixLayers()
	{
		var result = await mapStreamLayerService.GetActiveDaltarixLayersAsync();
		return result;
	}

	/// <summary>
	/// The expiration age comes from the query string; with no value it binds to 0, and that 0 is
	/// passed to the service.
	/// </summary>
	[HttpDelete("cleanup-daltarix-features")]
	public async Task<OperationResultContract> CleanupDaltarixFeatures([FromQuery] int expirationTimeInSeconds)
	{
		await mapStreamLayerService.CleanupDaltarixFeatures(expirationTimeInSeconds);
		return new OperationResultContract();
	}

	[HttpPost("daltarix-layer-settings")]
	public AddOperationResultContract AddOrUpdateDaltarixSettings([FromBody] DaltarixLayerSettingsContract settings)
	{
		return mapStreamLayerService.AddOrUpdateDaltarixSettings(settings);
	}

	[HttpGet("daltarix-layer-settings")]
	public async Task<DaltarixLayerSettingsContract> GetDaltarixLayerSettings([FromQuery] Guid? mapId)
	{
		return await mapStreamLayerService.GetDaltarixLayerSettingsContract(mapId);
	}
}
