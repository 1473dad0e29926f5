/*
 * Adds, edits and reads hazard records of landmark objects via ILandmarkObjectHazardService,
 * wrapping each result in a 200 response. Callers need authentication and the hazard license
 * feature.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace MiviZo.Controllers.ObjectManagement;

[Route("api/landmark-objects/hazard")]
[Authorize]
[HasLicenseFeature("ObjectManagementHazard")]
[ApplicationModule(ApplicationModuleEnum.SituationDisplay)]
public class LandmarkObjectHazardController : ControllerBase
{
    private readonly ILandmarkObjectHazardService landmarkObjectHazardService;
    public LandmarkObjectHazardController(
        ILandmarkObjectHazardService landmarkObjectHazardService
    )
    {
        this.landmarkObjectHazardService = landmarkObjectHazardService;
    }

    [HttpPost]
    public async Task<IActionResult> Add([FromBody] LandmarkObjectHazardContract contract)
    {
        return Ok(await landmarkObjectHazardService.Add(contract));
    }

    /// <summary>
    /// The {id} segment is matched but not bound, so the record to edit is identified only by the
    /// body contract.
    /// </summary>
    [HttpPut("{id}")]
    public async Task<IActionResult> Edit([FromBody] LandmarkObjectHazardContract contract)
    {
        return Ok(await landmarkObjectHazardService.Edit(contract));
    }

    /// <summary>
    /// Unlike Edit, GetById constrains its id to a GUID, so other segments match no route here.
    /// </summary>
    [HttpGet("{id:Guid}")]
    public async Task<IActionResult> GetById(Guid id)
    {
        return Ok(await landmarkObjectHazardService.Get(id));
    }
}
