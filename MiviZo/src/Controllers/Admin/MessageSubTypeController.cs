/*
 * Provides the message subtype administration API behind authentication and the
 * AdministrationMessageSubType license feature. Each action delegates to IMessageSubTypeService
 * and returns its awaited result as 200 OK. The writing actions also carry
 * IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Services.Administration.MessageSubTypes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using MiviZo.Attributes.Synchronization;

namespace MiviZo.Controllers.Admin;


[Authorize]
[ApiController]
[Route("api/admin/message-subtypes")]
[HasLicenseFeature("AdministrationMessageSubType")]
public class MessageSubTypeController : ControllerBase {
    private readonly IMessageSubTypeService messageSubTypeService;

    public MessageSubTypeController(IMessageSubTypeService messageSubTypeService) {
        this.messageSubTypeService = messageSubTypeService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll() {
        var result = await messageSubTypeService.GetAll();
        return Ok(result);
    }
    
    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(MessageSubTypeFormInputContract addContract) {
        var result = await messageSubTypeService.Add(addContract);
        return Ok(result);
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, MessageSubTypeFormInputContract editContract) {
        // The route id is written into the contract before the service call, overriding any Id in
        // the body.
        editContract.Id = id;
        var result = await messageSubTypeService.Edit(editContract);
        return Ok(result);
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(DomainServices.Contracts.Common.ListIdsContract deleteContract) {
        var result = await messageSubTypeService.DeleteMany(deleteContract);
        return Ok(result);
    }
}
