/*
 * CRUD endpoints under api/admin/victim-observation-hints for authorized users, each passing
 * through to IVictimObservationHintService and returning its result as 200 OK. Listing is open to
 * every synchronization role. Creating, editing and deleting carry IsNotSynchronizationClient,
 * which forbids sessions whose role is Client or unset.
 */
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Interfaces.Administration.VictimObservationHints;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/victim-observation-hints")]
public class VictimObservationHintController(IVictimObservationHintService victimObservationHintService) : ControllerBase
{
    private readonly IVictimObservationHintService victimObservationHintService = victimObservationHintService;

    [HttpGet]
    public IActionResult GetAll()
    {
        return Ok(victimObservationHintService.GetAll());
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] VictimObservationHintFormInputContract addContract)
    {
        return Ok(await victimObservationHintService.Add(addContract));
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, VictimObservationHintFormInputContract editContract)
    {
        // The id from the route replaces whatever Id the body held before the service sees the
        // contract.
        editContract.Id = id;
        return Ok(await victimObservationHintService.Edit(editContract));
    }

    /// <summary>
    /// No route id is used here; the ids come in the body as a ListIdsContract.
    /// </summary>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract)
    {
        return Ok(await victimObservationHintService.DeleteMany(deleteContract));
    }
}
