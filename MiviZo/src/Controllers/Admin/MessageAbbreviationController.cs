/*
 * Serves administration endpoints for message abbreviations, gated by authentication and the
 * AdministrationAbbreviation license feature. Each action forwards to IMessageAbbreviationService
 * and returns its result as 200 OK. GetAll calls the service synchronously, while Add, Edit and
 * DeleteMany await it and carry IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Interfaces.Administration.MessageAbbreviations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Synchronization;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/message-abbreviations")]
[HasLicenseFeature("AdministrationAbbreviation")]
public class MessageAbbreviationController : ControllerBase {
    private readonly IMessageAbbreviationService messageAbbreviationService;

    public MessageAbbreviationController(IMessageAbbreviationService messageAbbreviationService) {
        this.messageAbbreviationService = messageAbbreviationService;
    }

    [HttpGet]
    public IActionResult GetAll() {
        var result = messageAbbreviationService.GetAll();
        return Ok(result);
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] MessageAbbreviationFormInputContract addContract) {
        var result = await messageAbbreviationService.Add(addContract);
        return Ok(result);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MessageAbbreviationFormInputContract editContract) {
        // The id from the route replaces whatever Id the body carried, so the URL decides which
        // abbreviation is edited.
        editContract.Id = id;
        var result = await messageAbbreviationService.Edit(editContract);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract) {
        var result = await messageAbbreviationService.DeleteMany(deleteContract);
        return Ok(result);
    }
}
