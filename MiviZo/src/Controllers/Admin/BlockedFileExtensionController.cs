using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.BlockedFileExtensions;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.BlockedFileExtensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Entity that stores information about the allow/block action for every file extension.
/// </summary>
[Authorize]
[ApiController]
[Route("api/admin/blocked-file-extensions")]
public class BlockedFileExtensionController : Controller
{
    private readonly IBlockedFileExtensionService blockedFileExtensionService;

    /// <summary>
    /// Constructor for BlockFileExtensionController
    /// </summary>
    /// <param name="blockedFileExtensionService">Service to access data</param>
    public BlockedFileExtensionController(IBlockedFileExtensionService blockedFileExtensionService)
    {
        this.blockedFileExtensionService = blockedFileExtensionService;
    }

    /// <summary>
    /// Reads the stored blocked file extensions
    /// </summary>
    /// <returns>200 OK with serialized blocked file extension entities in the response</returns>
    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        // Only the three write actions carry IsNotSynchronizationClient; this read does not.
        return Ok(await blockedFileExtensionService.GetAll());
    }

    /// <summary>
    /// Updates a blocked file extension entity
    /// </summary>
    /// <param name="id">Id of the entity to find</param>
    /// <param name="inputContract">Payload to update entity</param>
    /// <returns>200OK with the parameter of update</returns>
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, BlockedFileExtensionContract inputContract)
    {
        // The route id overwrites any Id sent in the body, so the URL decides which entity is
        // edited. A non-Guid id fails binding, and ApiController returns 400 without calling the
        // service.
        inputContract.Id = id;
        return Ok(await blockedFileExtensionService.Edit(inputContract));
    }

    /// <summary>
    /// Saves a new blocked file extension entity
    /// </summary>
    /// <param name="inputContract">Payload to add new blocked file extension</param>
    /// <returns>200OK with the new entity as content</returns>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(BlockedFileExtensionContract inputContract)
    {
        // There is no [FromBody] here, but ApiController still binds this complex type from the
        // request body.
        return Ok(await blockedFileExtensionService.Add(inputContract));
    }

    /// <summary>
    /// Deletes a list of blocked file extension entities.
    /// </summary>
    /// <param name="deleteContract">Payload that contains all the identifiers of blocked file extension entities to delete</param>
    /// <returns>200 OK with status and messages</returns>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
        // Always answers 200; failures are reported in the returned contract, not the status. The
        // ids go in the DELETE request body.
        return Ok(await blockedFileExtensionService.DeleteMany(deleteContract));
    }
}
