using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.AlarmDetails;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Entity that stores information about the subject of an alarm.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/alarm-details")]
public class AlarmDetailController : ControllerBase
{
    private readonly IAlarmDetailService alarmDetailService;

    /// <summary>
    /// Constructor for AlarmDetailController
    /// </summary>
    /// <param name="alarmDetailService">Service to access data</param>
    public AlarmDetailController(IAlarmDetailService alarmDetailService)
    {
        this.alarmDetailService = alarmDetailService;
    }

    /// <summary>
    /// Reads the stored alarm details
    /// </summary>
    /// <returns>200 OK with serialized alarm details entities in the response</returns>
    [HttpGet]
    public IActionResult GetAll()
    {
        // GetAll is synchronous here; the service result is serialized as returned, unlike the
        // other actions, which await theirs.
        return Ok(alarmDetailService.GetAll());
    }

    /// <summary>
    /// Saves a new alarm detail entity
    /// </summary>
    /// <param name="addContract">Payload to add new alarm detail</param>
    /// <returns>200OK with the new entity as content</returns>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] AlarmDetailFormInputContract addContract)
    {
        // Only the write actions carry IsNotSynchronizationClient; GetAll is left without it.
        return Ok(await alarmDetailService.Add(addContract));
    }

    /// <summary>
    /// Updates an alarm detail entity
    /// </summary>
    /// <param name="id">Id of the entity to find</param>
    /// <param name="editContract">Payload to update entity</param>
    /// <returns>200OK with the parameter of update</returns>
    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, AlarmDetailFormInputContract editContract)
    {
        // The route id overwrites any Id sent in the body, so the URL decides which entity is
        // edited. A non-Guid id fails binding, and ApiController answers 400 before this runs.
        editContract.Id = id;
        return Ok(await alarmDetailService.Edit(editContract));
    }

    /// <summary>
    /// Deletes a list of alarm detail entities.
    /// </summary>
    /// <param name="deleteContract">Payload that contains all the identifiers of alarm detail entities to delete</param>
    /// <returns>200 OK with status and messages</returns>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
        // Always answers 200; per-item success or failure is reported inside the returned
        // contract. The id list travels in the DELETE request body because ApiController binds
        // complex types from the body.
        return Ok(await alarmDetailService.DeleteMany(deleteContract));
    }
}
