/*
 * Exposes message type administration, where each action hands off to IMessageTypeService and
 * wraps the result in 200 OK, except the diary default, which is returned directly. The class
 * carries Authorize but no HasLicenseFeature attribute. GetSingle, GetForm and GetEditForm call
 * the service synchronously, while the others await it. Add, Edit and DeleteMany carry
 * IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Interfaces.Administration.MessageTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Synchronization;

namespace MiviZo.Controllers.Admin;


[Authorize]
[ApiController]
[Route("api/admin/message-types")]

public class MessageTypeController : ControllerBase {
    private readonly IMessageTypeService messageTypeService;

    public MessageTypeController(IMessageTypeService messageTypeService) {
        this.messageTypeService = messageTypeService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll() {
        var result = await messageTypeService.GetAll();
        return Ok(result);
    }

    /// <summary>
    /// In attribute routing, literal segments outrank the {id} parameter, so GET form and GET
    /// default-for-diary reach their own actions rather than this one.
    /// </summary>
    [HttpGet("{id}")]
    public IActionResult GetSingle(Guid id) {
        var result = messageTypeService.GetSingle(id);
        return Ok(result);
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(MessageTypeInputFormContract addContract) {
        var result = await messageTypeService.Add(addContract);
        return Ok(result);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MessageTypeInputFormContract editContract) {
        // The route id overrides any Id in the body, so the URL decides which message type is
        // edited.
        editContract.Id = id;
        var result = await messageTypeService.Edit(editContract);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract) {
        var result = await messageTypeService.DeleteMany(deleteContract);
        return Ok(result);
    }

    [HttpGet("form")]
    public IActionResult GetForm() {
        var result = messageTypeService.GetForm();
        return Ok(result);
    }

    [HttpGet("form/{id}")]
    public IActionResult GetEditForm(Guid id) {
        var result = messageTypeService.GetEditForm(id);
        return Ok(result);
    }

    [HttpGet("default-for-diary")]
    public async Task<Guid?> GetDefaultForDiaryMessageTypeId() {
        var result = await messageTypeService.GetDefaultForDiary();
        return result;
    }
}
