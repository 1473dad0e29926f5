/*
 * Adds, edits and reads fire-department records of landmark objects through one service, returning
 * each result with 200. Access needs an authenticated user plus the listed license feature, and
 * the controller is tagged with the SituationDisplay module.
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

[Route("api/landmark-objects/fire-department")]
[Authorize]
[HasLicenseFeature("ObjectManagementFireDepartment")]
[ApplicationModule(ApplicationModuleEnum.SituationDisplay)]
public class LandmarkObjectFireDepartmentController : ControllerBase
{
    private readonly ILandmarkObjectFireDepartmentService landmarkObjectFireDepartmentService;
    public LandmarkObjectFireDepartmentController(
        ILandmarkObjectFireDepartmentService landmarkObjectFireDepartmentService
    )
    {
        this.landmarkObjectFireDepartmentService = landmarkObjectFireDepartmentService;
    }

    [HttpPost]
    public async Task<IActionResult> Add([FromBody] LandmarkObjectFireDepartmentContract contract)
    {
        return Ok(await landmarkObjectFireDepartmentService.Add(contract));
    }

    /// <summary>
    /// The {id} route value is bound to no parameter, so Edit sees only the body contract, and the
    /// record to change must be identified inside it.
    /// </summary>
    [HttpPut("{id}")]
    public async Task<IActionResult> Edit([FromBody] LandmarkObjectFireDepartmentContract contract)
    {
        return Ok(await landmarkObjectFireDepartmentService.Edit(contract));
    }

    [HttpGet("{id:Guid}")]
    public async Task<IActionResult> GetById(Guid id)
    {
        return Ok(await landmarkObjectFireDepartmentService.Get(id));
    }
}
