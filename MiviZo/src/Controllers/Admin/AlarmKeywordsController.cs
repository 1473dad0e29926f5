using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
/// Alarm keywords Api endpoints
/// </summary>
[Authorize]
[Route("api/admin/alarm-keywords")]
public class AlarmKeywordsController : ControllerBase
{
    private readonly IAlarmKeywordService alarmKeywordService;


    /// <summary>
    /// Constructor of AlarmKeywordsController
    /// </summary>
    /// <param name="alarmKeywordService">Alarm keyword resource</param>
    public AlarmKeywordsController(IAlarmKeywordService alarmKeywordService)
    {
        this.alarmKeywordService = alarmKeywordService;
    }

    /// <summary>
    /// Reads the alarm keywords stored.
    /// </summary>
    /// <returns>200 OK with a list of ListAlarmKeywordContract entities in the response body.
    /// The status 200 OK can be sent even with a empty list of AlarmKeywordContract entities.</returns>
    [HttpGet]
    public IActionResult Get()
    {
        return Ok(alarmKeywordService.GetMany());
    }

    /// <summary>
    /// Retrieves GridAlarmKeywordContract for single item
    /// </summary>
    /// <param name="id">Id of the alarm keyword to find</param>
    /// <returns>200 Ok with GridAlarmKeywordContract in the body</returns>
    [HttpGet("{id:Guid}", Name = "GetAlarmKeywordById")]
    public IActionResult GetById(Guid id)
    {
        var alarmKeywordContract = alarmKeywordService.GetSingle(id);
        return Ok(alarmKeywordContract);
    }

    /// <summary>
    /// Retrieves the initial form for creating a new alarm keyword.
    /// </summary>
    /// <returns>200 OK with <see cref="FormAlarmKeywordContract"/> in the body.</returns>
    [HttpGet("form")]
    public IActionResult GetForm()
    {
        return Ok(alarmKeywordService.GetForm());
    }

    /// <summary>
    /// Retrieves the form for editing the specified <see cref="AlarmKeyword"/>.
    /// </summary>
    /// <param name="id">Identifier of the alarm keyword to edit.</param>
    /// <returns>200 OK with <see cref="FormAlarmKeywordContract"/> in the body.</returns>
    [HttpGet("{id:Guid}/form", Name = "GetFormAlarmKeywordById")]
    public IActionResult GetFormById(Guid id)
    {
        var formAlarmKeywordContract = alarmKeywordService.GetSingleForm(id);
        return Ok(formAlarmKeywordContract);
    }

    /// <summary>
    /// Updates an existing <see cref="AlarmKeyword"/>.
    /// </summary>
    /// <param name="id">Identifier of the alarm keyword to update.</param>
    /// <param name="formAlarmKeywordInputContract">Updated alarm keyword payload.</param>
    /// <returns>200 OK without content.</returns>
    [HttpPut("{id:Guid}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Put(Guid id, [FromBody] FormAlarmKeywordInputContract formAlarmKeywordInputContract)
    {
        formAlarmKeywordInputContract.Id = id;
        await alarmKeywordService.Edit(formAlarmKeywordInputContract);
        return Ok();
    }

    /// <summary>
    /// Adds a new <see cref="AlarmKeyword"/>.
    /// </summary>
    /// <param name="formAlarmKeywordInputContract">Alarm keyword payload.</param>
    /// <returns>201 Created with the newly created alarm keyword in the body.</returns>
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Post([FromBody] FormAlarmKeywordInputContract formAlarmKeywordInputContract)
    {
        var result = await alarmKeywordService.Add(formAlarmKeywordInputContract);
        return CreatedAtRoute("GetAlarmKeywordById", new { id = result.Id }, result);
    }

    /// <summary>
    /// Deletes the specified <see cref="AlarmKeyword"/> entities.
    /// </summary>
    /// <param name="deleteAlarmKeywordsContract">The list of identifiers to delete.</param>
    /// <returns>200 OK without content.</returns>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Delete([FromBody] DeleteAlarmKeywordsContract deleteAlarmKeywordsContract)
    {
        await alarmKeywordService.DeleteMany(deleteAlarmKeywordsContract);
        return Ok();
    }

    /// <summary>
    /// Determines whether an alarm keyword with the supplied name or keyword exists.
    /// </summary>
    /// <param name="name">The name to check.</param>
    /// <param name="keyword">The keyword to check.</param>
    /// <param name="excludedId">An identifier that should be excluded from the lookup.</param>
    /// <returns>200 OK with <c>true</c> if the alarm keyword exists; otherwise <c>false</c>.</returns>
    [HttpGet("exists")]
    public async Task<IActionResult> Exists(string name, string keyword, Guid? excludedId)
    {
        return Ok(await alarmKeywordService.Exists(name, keyword, excludedId));
    }
}
