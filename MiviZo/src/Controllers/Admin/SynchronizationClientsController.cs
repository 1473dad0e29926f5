using System;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.SynchronizationClients;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of synchronization clients.
/// </summary>
[Route("api/admin/synchronization-clients")]
[ApiController]
[Authorize]
[HasLicenseFeature("AdministrationSystemBranemex")]
public class SynchronizationClientsController(ISynchronizationMasterService synchronizationMasterService) : ControllerBase
{
    /// <summary>
    /// All actions need the licence feature named on the class. The clientId:Guid constraint makes
    /// a non-Guid segment on the missions route miss the route (404), while Edit's id has no
    /// constraint and fails binding instead. NameExists and SyncNonAckEvents read name from the
    /// query string. ResetClientDataBase reads its Guid from the body, which must be a bare JSON
    /// string rather than an object. Routes such as "RestDB" are matched literally, so renaming
    /// them breaks callers.
    /// </summary>
    private readonly ISynchronizationMasterService synchronizationMasterService = synchronizationMasterService;

    /// <summary>
    ///     Get all client synchronization data
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> Get()
        => Ok(await synchronizationMasterService.GetSynchronizationClientsDataForGrid());

    /// <summary>
    ///     Get all client missions data
    /// </summary>
    [HttpGet("{clientId:Guid}/missions")]
    public async Task<IActionResult> GetMissionsForClient(Guid clientId)
        => Ok(await synchronizationMasterService.GetSynchronizationClientsMissionsDataForGrid(clientId));

    /// <summary>
    ///     Check if there are synchronization clients registered with same name
    /// </summary>
    /// <param name="name">Client name</param>
    [HttpGet("name-exists")]
    public async Task<IActionResult> NameExists(string name)
        => Ok(await synchronizationMasterService.CheckIfClientIsRegistered(name));

    /// <summary>
    ///     Emit the event that resets the client database
    /// </summary>
    /// <param name="clientId">Client ID</param>
    [HttpPost("RestDB")]
    public async Task<IActionResult> ResetClientDataBase([FromBody] Guid clientId)
        => Ok(await synchronizationMasterService.EmitResetClientDataBaseEvent(clientId));

    /// <summary>
    ///     Sync non ack events
    /// </summary>
    /// <param name="name">Client name</param>
    [HttpPost("Sync-NonAckEvents")]
    public async Task<IActionResult> SyncNonAckEvents(string name)
        => Ok(await synchronizationMasterService.SyncNonAckEvents(name));

    /// <summary>
    ///     Add new synchronization clients
    /// </summary>
    /// <param name="synchronizationClientDataContract">Synchronization data</param>
    [HttpPost]
    public async Task<IActionResult> Add(SynchronizationClientDataContract synchronizationClientDataContract)
        => Ok(await synchronizationMasterService.RegisterClient(synchronizationClientDataContract));

    /// <summary>
    ///     Update synchronization clients
    /// </summary>
    /// <param name="id">Client Id</param>
    /// <param name="synchronizationClientDataContract">Synchronization data</param>
    [HttpPut("{id}")]
    public async Task<IActionResult> Edit(Guid id, SynchronizationClientDataContract synchronizationClientDataContract)
        => Ok(await synchronizationMasterService.EditClient(id, synchronizationClientDataContract));

    /// <summary>
    ///     Delete synchronization clients
    /// </summary>
    /// <param name="deleteContract">Synchronization clients id</param>
    [HttpDelete]
    public async Task<IActionResult> Delete(ListIdsContract deleteContract)
        => Ok(await synchronizationMasterService.RemoveClients(deleteContract));
}
