/*
 * CRUD endpoints under api/admin/victim-triage-locations for authorized users, plus an order
 * lookup. Each forwards to IVictimTriageLocationService and returns 200 OK with its result. Reads
 * carry no synchronization restriction. Add, edit and delete use IsNotSynchronizationClient, so
 * sessions with a Client or missing role are forbidden.
 */
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/victim-triage-locations")]
public class VictimTriageLocationController(IVictimTriageLocationService victimTriageLocationService) : ControllerBase
{
    private readonly IVictimTriageLocationService victimTriageLocationService = victimTriageLocationService;

    [HttpGet]
    public IActionResult GetAll()
    {
        return Ok(victimTriageLocationService.GetAll());
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] VictimTriageLocationFormInputContract addContract)
    {
        return Ok(await victimTriageLocationService.Add(addContract));
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, VictimTriageLocationFormInputContract editContract)
    {
        // The route id is written into the contract, taking precedence over any Id in the body.
        editContract.Id = id;
        return Ok(await victimTriageLocationService.Edit(editContract));
    }

    /// <summary>
    /// The ids to remove are read from the request body as a ListIdsContract.
    /// </summary>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract)
    {
        return Ok(await victimTriageLocationService.DeleteMany(deleteContract));
    }

    /// <summary>
    /// Order comes from the route, and the optional excludeId from the query string. The
    /// DoesOrderExist result is returned unchanged. This lookup has no synchronization restriction.
    /// </summary>
    [HttpGet("order-exists/{order}")]
    public async Task<IActionResult> OrderExists(int order, Guid? excludeId)
    {
        return Ok(await victimTriageLocationService.DoesOrderExist(order, excludeId));
    }
}
