using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CheckLists;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Entity that stores information about the fields with list of activites.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/checklist")]
public class CheckListController : ControllerBase
{
    private readonly ICheckListService checkListService;

    /// <summary>
    /// Constructor for CheckListController
    /// </summary>
    /// <param name="checkListService">Service to access data</param>
    public CheckListController(ICheckListService checkListService)
    {
        this.checkListService = checkListService;
    }

    /// <summary>
    /// Reads the stored checklist
    /// </summary>
    /// <returns>200 OK with serialized checklist entities in the response</returns>
    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        return Ok(await checkListService.GetAll());
    }

    /// <summary>
    /// Retrieves all the check list form objects
    /// </summary>
    /// <returns>200 OK with serialized form checklist entities in the response</returns>
    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
    {
        // Returns form objects, a different shape from GetAll; form/{id} returns a single one.
        return Ok(await checkListService.GetForm());
    }

    /// <summary>
    /// Retrieves the checklist form object with the specified identifier.
    /// </summary>
    /// <param name="id">Identifier</param>
    /// <returns>200 OK with the checklist object in the response.</returns>
    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
        // A non-Guid segment fails binding, and ApiController returns 400 without calling the
        // service.
        return Ok(await checkListService.GetEditForm(id));
    }

    /// <summary>
    /// Saves a new checklist entity
    /// </summary>
    /// <param name="addContract">Payload to add new checklist</param>
    /// <returns>200OK with the new entity as content</returns>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] CheckListAddEditContract addContract)
    {
        // [FromBody] is explicit here, while Edit binds the same contract type without it and
        // relies on ApiController inference.
        return Ok(await checkListService.Add(addContract));
    }

    /// <summary>
    /// Deletes the specified check list entities.
    /// </summary>
    /// <param name="deleteContract">An object that has a collection with the identifiers of the checklist entities to delete.</param>
    /// <returns>200OK with the status of the operation and the list of errors, if any.</returns>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
        // Always answers 200; the status and error list are inside the returned contract. The ids
        // travel in the DELETE request body.
        return Ok(await checkListService.DeleteMany(deleteContract));
    }

    /// <summary>
    /// Updates a checklist entity
    /// </summary>
    /// <param name="id">Id of the entity to find</param>
    /// <param name="editContract">Payload to update entity</param>
    /// <returns>200OK with the parameter of update</returns>
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, CheckListAddEditContract editContract)
    {
        ((CheckListContract)editContract).Id = id;
        // The route id was written onto the payload through the CheckListContract cast just above,
        // so the URL id replaces any Id in the body.
        return Ok(await checkListService.Edit(editContract));
    }

    /// <summary>
    /// Validates if the name of a checklist entity already exists (in other active checklist entities)
    /// </summary>
    /// <param name="name">Name to validate</param>
    /// <param name="excludeId">Optional, the id of the entity to exclude in the case the validation is for the edition of one</param>
    /// <returns>200OK with a boolean value in the result. True if the name exists, false otherwise.</returns>
    [HttpGet("name-exists")]
    public async Task<IActionResult> GetNameExist(string name, Guid excludeId)
    {
        // Both parameters come from the query string. excludeId is a non-nullable Guid, so when it
        // is left out it binds to the type's default instead of null.
        // CommunicationDeviceController uses Guid? for the same purpose.
        return Ok(await checkListService.GetNameExists(name, excludeId));
    }
}
