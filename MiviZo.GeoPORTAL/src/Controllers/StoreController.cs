/*
 * Manages GeoServer data stores in a route-given workspace under api/geoserver/datastores.
 * Listing, name checks, creation and bulk deletion are delegated to StoreService. A layer's
 * basemap flag is set through LayerService by writing the "isBasemap" metadata entry.
 */
using MiviZo.GeoPORTAL.Contracts;
using MiviZo.GeoPORTAL.GeoServerServices;
using DomainServices.Attributes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.GeoPORTAL.Controllers;

[ApiController]
[Authorize]
[Route("api/geoserver/datastores")]
public class StoreController : ControllerBase
{
    private readonly StoreService geoServerStoreService;
    private readonly LayerService geoServerLayerStore;
    public StoreController(StoreService geoServerStoreService, LayerService geoServerLayerStore)
    {
        this.geoServerStoreService = geoServerStoreService;
        this.geoServerLayerStore = geoServerLayerStore;
    }

    [HttpGet("{workspace}")]
    public async Task<IActionResult> GeStores(string workspace)
    {
        List<GeoServerStoreContract> result = await geoServerStoreService.GetAllStores(workspace);
        return Ok(result);
    }

    /// <summary>
    /// Returns the bool directly, so the response body is a bare true or false.
    /// </summary>
    [HttpGet("{workspace}/{dataStoreName}/exists")]
    public async Task<bool> StoreNameExists(string workspace, string dataStoreName)
    {
        return await geoServerStoreService.StoreNameExists(workspace, dataStoreName);
    }

    /// <summary>
    /// The store is bound from multipart form data so that a file can accompany it. The workspace
    /// comes from the route and is passed to the service separately from contract.Workspace.
    /// </summary>
    [HttpPost("{workspace}")]    
    public async Task<ActionResult> AddStore(string workspace, [FromForm] GeoServerStoreContract contract)
    {
        await geoServerStoreService.AddStore(workspace, contract);
        return Ok();
    }

    /// <summary>
    /// The stores to delete arrive as a JSON array in the DELETE body, each identified by name and
    /// type.
    /// </summary>
    [HttpDelete("{workspace}")]
    public async Task<IActionResult> DeleteStore(string workspace, [FromBody] List<GeoserverStoreDeleteContract> stores)
    {
        // \\ Delete the store
        await geoServerStoreService.DeleteStores(workspace, stores);
        return Ok();
    }

    /// <summary>
    /// The body is a JSON string rather than a boolean and is written to the metadata without
    /// parsing; a body of "true" stores the text true.
    /// </summary>
    [HttpPut("{workspace}/layers/{layerName}/basemap")]
    public async Task<ActionResult> UpdateLayerBasemap(string workspace, string layerName, [FromBody] string isBasemap)
    {
        await geoServerLayerStore.UpdateLayerMetadata(workspace, layerName, "isBasemap", isBasemap.ToString());
        return Ok();
    }

}
