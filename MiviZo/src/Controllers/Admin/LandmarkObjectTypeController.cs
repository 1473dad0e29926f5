using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Interfaces.Administration.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing landmark object types.
/// </summary>
[Route("api/admin/landmark-object-types")]
[Authorize]
[ApiController]
public class LandmarkObjectTypeController : ControllerBase
{
    private readonly ILandmarkObjectTypeService landmarkObjectTypeService;

    /// <summary>
    ///     Constructor.
    /// </summary>
    /// <param name="landmarkObjectTypeService">Landmark object type service.</param>
    public LandmarkObjectTypeController(ILandmarkObjectTypeService landmarkObjectTypeService)
    {
        this.landmarkObjectTypeService = landmarkObjectTypeService;
    }

    /// <summary>
    ///     Gets a single landmark object type by its identifier.
    /// </summary>
    /// <param name="id">The landmark object type identifier.</param>
    /// <returns>The landmark object type.</returns>
    [HttpGet("{id:Guid}")]
    public async Task<IActionResult> GetById(Guid id)
    {
        // The {id:Guid} constraint means a segment that is not a Guid matches no route here (404)
        // and never reaches this action.
        var result = await landmarkObjectTypeService.GetSingle(id);
        return Ok(result);
    }

    /// <summary>
    ///     Adds a new landmark object type.
    /// </summary>
    /// <param name="addContract">The contract containing landmark object type creation information.</param>
    /// <returns>The created landmark object type.</returns>
    [HttpPost]
    [HasLicenseFeature("ObjectManagementAdministrationCanModify")]
    public async Task<IActionResult> Add([FromBody] LandmarkObjectTypeFormInputContract addContract)
    {
        var result = await landmarkObjectTypeService.Add(addContract);
        return Ok(result);
    }

    /// <summary>
    ///     Edits an existing landmark object type.
    /// </summary>
    /// <param name="id">Landmark object type identifier.</param>
    /// <param name="editContract">The landmark object type model to update.</param>
    /// <returns>The updated landmark object type.</returns>
    [HttpPut("{id}")]
    [HasLicenseFeature("ObjectManagementAdministrationCanModify")]
    public async Task<IActionResult> Edit(Guid id, [FromBody] LandmarkObjectTypeFormInputContract editContract)
    {
        // Edit's "{id}" has no Guid constraint, so a non-Guid id fails binding and [ApiController]
        // answers 400. The route id then overrides any Id in the body.
        editContract.Id = id;
        var result = await landmarkObjectTypeService.Edit(editContract);
        return Ok(result);
    }

    /// <summary>
    ///     Determines whether landmark object exists.
    /// </summary>
    [HttpPost("landmark-object-type-exists")]
    public async Task<IActionResult> LandmarkObjectExists(LandmarkObjectTypeExistsInputContract contract)
    {
        // This is a POST even though it only reads, so the criteria travel in the body. Unlike Add
        // and Edit, it carries no HasLicenseFeature attribute.
        var result = await landmarkObjectTypeService.DoesLandmarkObjectTypeExist(contract);
        return Ok(result);
    }
}
