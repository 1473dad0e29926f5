/*
 * Manages message receiver groups, requiring an authenticated user and the ReceiverGroups license
 * feature. Every action awaits one IMessageReceiverGroupService call and returns the result as 200
 * OK, and the controller holds no state beyond the injected service. The reads (the list, the name
 * check, and the blank and edit forms) need only authorization and the license feature. Add, Edit
 * and DeleteMany are also marked IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Synchronization;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/message-receiver-groups")]
[HasLicenseFeature("ReceiverGroups")]
public class MessageReceiverGroupController : ControllerBase {
    private readonly IMessageReceiverGroupService messageReceiverGroupService;

    public MessageReceiverGroupController(IMessageReceiverGroupService messageReceiverGroupService) {
        this.messageReceiverGroupService = messageReceiverGroupService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll() {
        var result = await messageReceiverGroupService.GetAll();
        return Ok(result);
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] MessageReceiverGroupsFormInputContract addContract) {
        var result = await messageReceiverGroupService.Add(addContract);
        return Ok(result);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MessageReceiverGroupsFormInputContract editContract) {
        // Copying the route id into the contract makes the URL authoritative over any Id in the
        // body.
        editContract.Id = id;
        var result = await messageReceiverGroupService.Edit(editContract);
        return Ok(result);
    }

    [HttpGet("name-exists/{name}")]
    public async Task<IActionResult> NameExists(string name, Guid? excludeId) {
        var result = await messageReceiverGroupService.NameExists(name, excludeId);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract) {
        // The ids arrive in the DELETE request body, which ApiController binds to this complex
        // contract.
        var result = await messageReceiverGroupService.DeleteMany(deleteContract);
        return Ok(result);
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm() {
        var result = await messageReceiverGroupService.GetForm();
        return Ok(result);
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id) {
        var result = await messageReceiverGroupService.GetEditForm(id);
        return Ok(result);
    }
}
