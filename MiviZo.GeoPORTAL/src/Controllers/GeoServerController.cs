/*
 * Authenticated endpoints under api/geoserver that read layers, tile layers and layer extents, and
 * publish uploaded GeoPackage and shapefile data. Reads go to LayerService or GeoServerService.
 * The two publish endpoints turn the uploaded form into a GeoServerStoreContract with a fixed Type
 * and hand it to StoreService. Results are returned as they come in a 200 response.
 */
using MiviZo.GeoPORTAL.Contracts;
using MiviZo.GeoPORTAL.GeoServerServices;
using MiviZo.GeoPORTAL.Services;
using DomainServices.Attributes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.GeoPORTAL.Controllers;

[ApiController]
[Authorize]
[Route("api/geoserver")]
public class GeoServerController : ControllerBase
{
    private readonly GeoServerService geoServerService;
    private readonly LayerService layerService;
    private readonly StoreService storeService;

    public GeoServerController(
        GeoServerService geoServerService,
        LayerService layerService,
        StoreService storeService)
    {
        this.geoServerService = geoServerService;
        this.layerService = layerService;
        this.storeService = storeService;
    }

    /// <summary>
    /// workspaceName is an optional query parameter, and a missing value reaches LayerService as
    /// null.
    /// </summary>
    [HttpGet("layers")]
    public async Task<IActionResult> GetLayers(string? workspaceName)
    {
        List<GeoServerLayerContract> result = await layerService.GetLayers(workspaceName);
        return Ok(result);
    }


    [HttpGet("tile-layers")]
    public async Task<IActionResult> GetTileLayers(string workspaceName)
    {
        var result = await geoServerService.GetTileLayers(workspaceName);
        return Ok(result);
    }


    /// <summary>
    /// The extent is looked up through GeoServerService.GetLayerExtentFromWMS using only the layer
    /// name from the query string.
    /// </summary>
    [HttpGet("layer-extent")]
    public async Task<IActionResult> GetLayerExtent(string layerName)
    {
        var result = await geoServerService.GetLayerExtentFromWMS(layerName);
        return Ok(result);
    }

    /// <summary>
    /// The store type is fixed to "GeoPackage" by the endpoint rather than taken from the client.
    /// The names returned by AddGeoPackageStore form the response body.
    /// </summary>
    [HttpPost("publish_geopackage")]
    [VirusScan]
    public async Task<IActionResult> PublishGeoPackage([FromForm] GeoServerManageLayerContract contract)
    {
        List<string> result = await storeService.AddGeoPackageStore(new GeoServerStoreContract
        {
            Name = contract.Name,
            Workspace = contract.Workspace,
            Type = "GeoPackage",
            File = contract.File
        });
        return Ok(result);
    }


    /// <summary>
    /// The store type is fixed to "Shapefile", and the response is an empty 200 once
    /// AddShapeFileStore completes.
    /// </summary>
    [HttpPost("publish_shapefile")]
    [VirusScan]
    public async Task<IActionResult> PublishShapefile([FromForm] GeoServerManageLayerContract contract)
    {
        await storeService.AddShapeFileStore(new GeoServerStoreContract {
            Name = contract.Name,
            Workspace = contract.Workspace,
            Type = "Shapefile",
            File = contract.File
        });
        
        return Ok();
    }

 
}
