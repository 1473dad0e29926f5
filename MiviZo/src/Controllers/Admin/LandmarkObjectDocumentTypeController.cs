/*
 * Exposes landmark object document types over HTTP for reading, creating, editing and deleting,
 * plus an edit form and an existence check. Every action forwards its input to the document type
 * service and wraps the result in 200 OK without inspecting it.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.ObjectManagement.DocumentType;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[Route("api/admin/landmark-object-document-types")]
[Authorize]
[ApiController]
[HasLicenseFeature("ObjectManagementDocuments")]
public class LandmarkObjectDocumentTypeController : ControllerBase
{
    private readonly ILandmarkObjectDocumentTypeService landmarkObjectDocumentTypeService;

    public LandmarkObjectDocumentTypeController(ILandmarkObjectDocumentTypeService landmarkObjectDocumentTypeService)
    {
        this.landmarkObjectDocumentTypeService = landmarkObjectDocumentTypeService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
        var result = await landmarkObjectDocumentTypeService.GetAll().ConfigureAwait(false);
        return Ok(result);
    }

    /// <summary>
    /// The Guid route constraint means a non-GUID id does not match this route.
    /// </summary>
    [HttpGet("{id:Guid}")]
    public async Task<IActionResult> GetById(Guid id)
    {
        var result = await landmarkObjectDocumentTypeService.GetSingle(id).ConfigureAwait(false);
        return Ok(result);
    }

    [HttpPost]
    public async Task<IActionResult> Add([FromBody] LandmarkObjectDocumentTypeFormInputContract addContract)
    {
        var result = await landmarkObjectDocumentTypeService.Add(addContract).ConfigureAwait(false);
        return Ok(result);
    }

    [HttpPut("{id}")]
    public async Task<IActionResult> Edit(Guid id, [FromBody] LandmarkObjectDocumentTypeFormInputContract editContract)
    {
        // The route id overwrites any Id in the body, so the URL decides which record is edited.
        editContract.Id = id;
        var result = await landmarkObjectDocumentTypeService.Edit(editContract).ConfigureAwait(false);
        return Ok(result);
    }

    /// <summary>
    /// The ids come from the request body rather than the URL, so several types are removed in one
    /// call.
    /// </summary>
    [HttpDelete]
    public async Task<IActionResult> DeleteMany([FromBody] ListIdsContract ids)
    {
        var result = await landmarkObjectDocumentTypeService.DeleteMany(ids).ConfigureAwait(false);
        return Ok(result);
    }
    
     [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
        var result = await this.landmarkObjectDocumentTypeService.GetEditForm(id).ConfigureAwait(false);
        return Ok(result);
    }
    
    /// <summary>
    /// No binding attribute is given, so under ApiController the complex contract is read from the
    /// request body.
    /// </summary>
    [HttpPost("landmark-object-type-exists")]
    public async Task<IActionResult> LandmarkObjectExists(LandmarkObjectDocumentTypeExistsInputContract contract)
    {
        var result = await this.landmarkObjectDocumentTypeService.DoesLandmarkObjectDocumentTypeExist(contract).ConfigureAwait(false);
        return Ok(result);
    }
}
