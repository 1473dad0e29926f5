/*
 * CRUD endpoints under api/admin/victim-diagnose-hints for authorized users. Each forwards to
 * IVictimDiagnoseHintService and wraps the result in 200 OK. Reading has no synchronization
 * restriction. Add, edit and delete carry IsNotSynchronizationClient, so sessions with a Client or
 * missing role are forbidden from changing hints.
 */
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Interfaces.Administration.VictimDiagnoseHints;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/victim-diagnose-hints")]
public class VictimDiagnoseHintController(IVictimDiagnoseHintService victimDiagnoseHintService) : ControllerBase
{
    private readonly IVictimDiagnoseHintService victimDiagnoseHintService = victimDiagnoseHintService;

    [HttpGet]
    public IActionResult GetAll()
    {
        return Ok(victimDiagnoseHintService.GetAll());
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] VictimDiagnoseHintFormInputContract addContract)
    {
        return Ok(await victimDiagnoseHintService.Add(addContract));
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, VictimDiagnoseHintFormInputContract editContract)
    {
        // The route id overwrites any Id sent in the body, so the URL decides which record is
        // edited.
        editContract.Id = id;
        return Ok(await victimDiagnoseHintService.Edit(editContract));
    }

    /// <summary>
    /// The ids to delete arrive in the request body, since ApiController binds complex types from
    /// the body.
    /// </summary>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract)
    {
        return Ok(await victimDiagnoseHintService.DeleteMany(deleteContract));
    }
}
