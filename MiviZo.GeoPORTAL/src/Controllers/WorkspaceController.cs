/*
 * Workspace management under api/geoserver/workspaces for authenticated callers. Each action
 * forwards to WorkspaceService and returns either an empty 200 or the service's result.
 */
using MiviZo.GeoPORTAL.GeoServerServices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.GeoPORTAL.Controllers;

[ApiController]
[Authorize]
[Route("api/geoserver/workspaces")]
public class WorkspaceController : ControllerBase
{
    private readonly WorkspaceService workspaceService;

    public WorkspaceController(WorkspaceService workspaceService)
    {
        this.workspaceService = workspaceService;
    }

    [HttpGet]
    public async Task<IActionResult> GetWorkspaces()
    {

        // \\ Return workspaces
        List<string> result = await workspaceService.GetWorkspaces();
        return Ok(result);
    }

    /// <summary>
    /// Create and Update take the current name from the route, and Update reads the new name from a
    /// JSON string body.
    /// </summary>
    [HttpPost("{name}")]
    public async Task<IActionResult> Create(string name)
    {
        await workspaceService.CreateWorkspace(name);
        return Ok();
    }


    [HttpPut("{name}")]
    public async Task<IActionResult> Update(string name, [FromBody] string newName)
    {
        await workspaceService.UpdateWorkspace(name, newName);
        return Ok();
    }


    /// <summary>
    /// Returns the bool directly, so the response body is a bare true or false.
    /// </summary>
    [HttpGet("{name}/exists")]
    public async Task<bool> WorkspaceExists(string name)
    {
        // \\ Check if exists 
        return await workspaceService.WorkspaceExists(name);
    }

    /// <summary>
    /// Several workspaces can be removed in one call, with their names sent as a JSON array in the
    /// DELETE body.
    /// </summary>
    [HttpDelete]
    public async Task<IActionResult> DeleteWorkspaces([FromBody] List<string> names)
    {
        await workspaceService.DeleteWorkspaces(names);
        return Ok();
    }
}
