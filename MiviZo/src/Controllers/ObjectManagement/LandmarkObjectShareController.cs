/*
 * Reads and changes how landmark objects are shared, either for one object by GUID or for several
 * at once, and moves objects to another main department, all through ILandmarkObjectShareService.
 * The class-level HasAnyRight demand for basic-data write access applies to every action, reads
 * included. The class derives from no controller base and is found by its Controller suffix, so
 * actions return contracts directly for serialization, and OperationResultContract converts
 * implicitly to ActionResult.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using Contracts.ObjectManagement.Share;
using DomainServices.Contracts.Common;
using DomainServices.Services.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MiviZo.Controllers.ObjectManagement;

[Authorize]
[Route("api/landmark-object/share")]
[HasAnyRight(PermissionRightsEnum.LandmarkObjectBasicData_Write)]
[Produces("application/json")]
public class LandmarkObjectShareController
{
    private ILandmarkObjectShareService landmarkObjectShareService;

    public LandmarkObjectShareController(ILandmarkObjectShareService shareService) => 
        landmarkObjectShareService = shareService;

    [HttpGet("{objectId:Guid}")]
    public async Task<LandmarkObjectShareFormContract> GetShareForm(Guid objectId)
    {
        var shareContractForm = await landmarkObjectShareService.GetShareForm(objectId);
        return shareContractForm;
    }

    [HttpGet("Multi")]
    public async Task<LandmarkObjectShareFormContract> GetShareForm()
    {
        var shareContractForm = await landmarkObjectShareService.GetShareForm();
        return shareContractForm;
    }

    [HttpPut("{objectId:Guid}")]
    public async Task<ActionResult<OperationResultContract>> Edit(Guid objectId, [FromBody] LandmarkObjectShareFormInputContract editContract)
    {
        // Any object ids sent in the body are replaced by a one-element list holding the route's
        // objectId, so this route updates only that object.
        editContract.ObjectIds = new List<Guid> { objectId };
        var result = await landmarkObjectShareService.Update(editContract);
        return result;
    }

    [HttpPut("multi")]
    public async Task<ActionResult<OperationResultContract>> Edit([FromBody] LandmarkObjectShareFormInputContract editContract)
    {
        // The multi variant passes the body's ObjectIds through unchanged, so the caller chooses
        // the set of objects.
        var result = await landmarkObjectShareService.Update(editContract);
        return result;
    }

    [HttpPut("change-department")]
    public async Task<ActionResult<OperationResultContract>> ChangeMainDepartment(
        [FromBody] LandmarkObjectChangeDepartmentContract changeContract)
    {
        var result = await landmarkObjectShareService.ChangeMainDepartment(changeContract);
        return result;
    }
}
