using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;
using DomainServices.Interfaces.Administration.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing landmark object predefined tasks.
/// </summary>
[Route("api/admin/landmark-object-predefined-task")]
[ApiController]
[Authorize]
public class LandmarkObjectPredefinedTaskController : Controller
{
    private readonly ILandmarkObjectPredefinedTaskService predefinedTaskService;

    /// <summary>
    ///     Constructor.
    /// </summary>
    /// <param name="predefinedTaskService">Landmark object predefined task service.</param>
    public LandmarkObjectPredefinedTaskController(ILandmarkObjectPredefinedTaskService predefinedTaskService)
    {
        this.predefinedTaskService = predefinedTaskService;
    }

    /// <summary>
    ///     Gets all landmark object predefined tasks.
    /// </summary>
    /// <returns>All non-deleted landmark object predefined tasks.</returns>
    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        var result = await predefinedTaskService.GetAll();
        return Ok(result);
    }

    /// <summary>
    ///     Updates an existing landmark object predefined task.
    /// </summary>
    /// <param name="id">The landmark object predefined task identifier.</param>
    /// <param name="contract">The landmark object predefined task model to update.</param>
    /// <returns>The updated landmark object predefined task.</returns>
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, FormPredefinedTaskInputContract contract)
    {
        // The route id overwrites any Id in the body, so the URL alone decides which task the
        // service edits.
        contract.Id = id;
        var result = await predefinedTaskService.Edit(contract);
        return Ok(result);
    }

    /// <summary>
    ///     Creates a new landmark object predefined task.
    /// </summary>
    /// <param name="contract">The landmark object predefined task contract containing creation information.</param>
    /// <returns>The created landmark object predefined task.</returns>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(FormPredefinedTaskInputContract contract)
    {
        // The contract is passed on as received, and any Id it carries is not cleared here, unlike
        // Edit.
        var result = await predefinedTaskService.Add(contract);
        return Ok(result);
    }

    /// <summary>
    ///     Deletes multiple landmark object predefined task records.
    /// </summary>
    /// <param name="deleteContract">List of identifiers to delete.</param>
    /// <returns>Operation result.</returns>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract)
    {
        // All ids go to the service in one call. What happens with an empty list or unknown ids is
        // decided by the service.
        var result = await predefinedTaskService.DeleteMany(deleteContract);
        return Ok(result);
    }
}
