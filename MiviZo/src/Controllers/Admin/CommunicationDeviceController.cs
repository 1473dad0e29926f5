using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Authorization;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Entity that stores information about communication devices.
/// </summary>
[ApiController]
[Authorize]
[Route("api/admin/communication-device")]
[HasLicenseFeature("AdministrationCommunicationDevices")]
public class CommunicationDeviceController : ControllerBase
{
    private readonly ICommunicationDeviceService communicationDeviceService;

    /// <summary>
    /// Constructor for CommunicationDeviceController
    /// </summary>
    /// <param name="communicationDeviceService">Service to access data</param>
    public CommunicationDeviceController(ICommunicationDeviceService communicationDeviceService)
    {
        this.communicationDeviceService = communicationDeviceService;
    }

    /// <summary>
    /// Reads the stored communication devices
    /// </summary>
    /// <returns>200 OK with serialized communication device entities in the response</returns>
    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        // HasLicenseFeature on the class applies to every action, reads included.
        return Ok(await communicationDeviceService.GetAll());
    }

    /// <summary>
    /// Saves a new communication device entity
    /// </summary>
    /// <param name="addContract">Payload to add new communication device</param>
    /// <returns>200OK with the new entity as content</returns>
    [HttpPost]
    public async Task<IActionResult> Add([FromBody] CommunicationDeviceFormInputContract addContract)
    {
        // None of the write actions in this controller carry IsNotSynchronizationClient, unlike
        // the other admin controllers.
        return Ok(await communicationDeviceService.Add(addContract));
    }

    /// <summary>
    /// Deletes a list of communication device entities.
    /// </summary>
    /// <param name="deleteContract">Payload that contains all the identifiers of communication device entities to delete</param>
    /// <returns>200 OK with status and messages</returns>
    [HttpDelete]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
        // Always answers 200; per-item results are reported in the returned contract. The ids go
        // in the DELETE request body, since ApiController binds complex types from the body.
        return Ok(await communicationDeviceService.DeleteMany(deleteContract));
    }

    /// <summary>
    /// Updates a communication device entity
    /// </summary>
    /// <param name="id">Id of the entity to find</param>
    /// <param name="editContract">Payload to update entity</param>
    /// <returns>200OK with the parameter of update</returns>
    [HttpPut("{id}")]
    public async Task<IActionResult> Edit(Guid id, CommunicationDeviceFormInputContract editContract)
    {
        // The route id overwrites any Id in the body, so the URL decides which device is edited. A
        // non-Guid id is rejected with 400 before this line.
        editContract.Id = id;
        return Ok(await communicationDeviceService.Edit(editContract));
    }

    /// <summary>
    /// Validates if the monitoringId provided is already an existing monitoringId in the system
    /// </summary>
    /// <param name="monitoringId">Monitoring identifier to validate</param>
    /// <param name="excludeId">Optional, the id of the entity to exclude in the case the validation is for the edition of one</param>
    /// <returns>200OK with a boolean value in the result. True if the monitoringId is in the system, false otherwise.</returns>
    [HttpGet("monitoringid-exists/{monitoringId}")]
    public async Task<IActionResult> MonitoringIdExists(string monitoringId, Guid? excludeId)
    {
        // monitoringId comes from the path and must be URL-encoded by the caller. excludeId comes
        // from the query string and is null when absent.
        return Ok(await communicationDeviceService.IsExistingMonitoringId(monitoringId, excludeId));
    }
}
