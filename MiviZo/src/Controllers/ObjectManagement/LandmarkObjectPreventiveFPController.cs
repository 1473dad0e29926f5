/*
 * Creates, updates and reads the preventive FP data of a landmark object through
 * ILandmarkObjectPreventiveFPService, returning each result with 200. Access is limited to
 * authenticated users holding the matching license feature.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Interfaces.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace MiviZo.Controllers.ObjectManagement;

[Route("api/landmark-objects-preventive-fp")]
[Authorize]
[HasLicenseFeature("ObjectManagementPreventiveFp")]
[ApplicationModule(ApplicationModuleEnum.SituationDisplay)]
public class LandmarkObjectPreventiveFPController : ControllerBase
{
    private readonly ILandmarkObjectPreventiveFPService landmarkObjectPreventiveFPService;

    public LandmarkObjectPreventiveFPController(ILandmarkObjectPreventiveFPService landmarkObjectPreventiveFPService)
    {
        this.landmarkObjectPreventiveFPService = landmarkObjectPreventiveFPService;
    }

    [HttpPost]
    public async Task<IActionResult> Add([FromBody] LandmarkObjectPreventiveFPContract contract)
    {
        return Ok(await landmarkObjectPreventiveFPService.Add(contract));
    }

    /// <summary>
    /// Neither write route carries an id, so records are told apart only through the contract; Edit
    /// maps to the service's Update.
    /// </summary>
    [HttpPut]
    public async Task<IActionResult> Edit([FromBody] LandmarkObjectPreventiveFPContract contract)
    {
        return Ok(await landmarkObjectPreventiveFPService.Update(contract));
    }

    /// <summary>
    /// Reads by the owning landmark object's id rather than a record id. The segment has no Guid
    /// constraint, so any text matches this route.
    /// </summary>
    [HttpGet("form/{landmarkObjectId}")]
    public async Task<IActionResult> Get(Guid landmarkObjectId)
    {
        return Ok(await landmarkObjectPreventiveFPService.GetByLandmarkObjectId(landmarkObjectId));
    }
}
