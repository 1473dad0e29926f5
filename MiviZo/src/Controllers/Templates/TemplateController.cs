/*
 * Exposes mission and organogram template operations as HTTP endpoints under api/templates. Every
 * endpoint binds the request, awaits one call on the injected template service facade and returns
 * that result in a 200 response. The controller holds no state beyond the facade reference, so no
 * endpoint depends on another being called first. Organogram endpoints carry a right attribute and
 * a license-feature attribute, while several mission endpoints rely only on the class-wide
 * authorization.
 */
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Templates;

using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using DomainServices.Contracts.Missions;
using Common.Enums.EntityEnums;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Templates;
using DomainServices.Contracts.Templates;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;

/// <summary>
/// With ApiController, complex parameters without a source attribute bind from the JSON body, and
/// an invalid model gets an automatic 400 before the action runs. Simple parameters that match no
/// route token, such as templateId below, bind from the query string.
/// </summary>
[ApiController]
[Authorize]
[Route("api/templates")]
public class TemplateController : Controller
{
    /// <summary>
    /// Injected by the container and set once in the constructor; every action delegates to it.
    /// </summary>
    private readonly ITemplateServiceFacade templateService;

    public TemplateController(ITemplateServiceFacade templateService)
    {
        this.templateService = templateService;
    }

    /// <summary>
    /// POST rather than GET so the search contract can travel in the request body.
    /// </summary>
    [HttpPost("templates-list")]
    public async Task<IActionResult> GetTemplateList([FromBody] GetMissionSearchContract missionSearchContract)
    {
        return this.Ok(await templateService.GetMissionTemplates(missionSearchContract));
    }

    [HttpGet("mission")]
    public async Task<IActionResult> GetMissionTemplates()
    {
        // The cast makes the call bind to the overload that takes a search contract, the same one
        // templates-list uses, here with no filter object at all.
        return this.Ok(await templateService.GetMissionTemplates((GetMissionSearchContract)null));
    }

    [HttpPost("mission")]
    public async Task<IActionResult> GetMissionTemplates(ListIdsContract contract)
    {
        // Only the id list reaches the service; any other members of the contract are ignored.
        return this.Ok(await templateService.GetMissionTemplates(contract.Ids));
    }

    [HttpGet("organogram")]
    [HasAnyActiveRight(
        PermissionRightsEnum.OrganogramTemplate_Use,
        PermissionRightsEnum.OrganogramTemplate_Write,
        PermissionRightsEnum.OrganogramTemplate_Delete)]
    [HasLicenseFeature("OrganogramTemplate")]
    public async Task<IActionResult> GetOrganogramTemplates([FromQuery] Guid missionId, [FromQuery] Guid? parentId = null)
    {
        return this.Ok(await templateService.GetOrganogramTemplates(missionId, parentId));
    }

    [HttpPost("organogram/new")]
    [HasAnyActiveRight(
        PermissionRightsEnum.OrganogramTemplate_Write)]
    [HasLicenseFeature("OrganogramTemplate")]
    public async Task<IActionResult> AddOrganogramTemplate(AddTemplateSimpleContract addContract)
    {
        return this.Ok(await templateService.CreateOrganogramTemplate(addContract));
    }

    [HttpPost("organogram/use")]
    [HasAnyActiveRight(
        PermissionRightsEnum.OrganogramTemplate_Use)]
    [HasLicenseFeature("OrganogramTemplate")]
    public async Task<IActionResult> UseOrganogramTemplate(UseTemplateContract useTemplateContract)
    {
        return this.Ok(await templateService.UseOrganogramTemplate(useTemplateContract));
    }

    [HttpPost("mission/new")]
    public async Task<IActionResult> AddMissionTemplate(AddMissionTemplateContract addMissionTemplateContract)
    {
        // Only MissionId is taken from the contract and passed on.
        return this.Ok(await this.templateService.CreateMissionTemplate(addMissionTemplateContract.MissionId));
    }

    [HttpPost("mission/use")]
    [HasAnyRight(PermissionRightsEnum.MissionTemplates_Use)]
    public async Task<IActionResult> UseMissionTemplate(UseMissionTemplateContract useMissionTemplateContract)
    {
        return this.Ok(await templateService.UseMissionTemplate(useMissionTemplateContract));
    }

    [HttpDelete("mission/delete")]
    [HasAnyRight(PermissionRightsEnum.Simulator_Delete)]
    public async Task<IActionResult> DeleteMissionTemplate(Guid templateId)
    {
        return this.Ok(await templateService.DeleteOrganogramTemplate(templateId));
    }

    [HttpGet("validate-template-departments")]
    public async Task<IActionResult> ValidateTemplateDepartments(Guid templateId)
    {
        return this.Ok(await templateService.ValidateTemplateDepartments(templateId));
    }

    [HttpDelete("organogram")]
    [HasAnyActiveRight(
        PermissionRightsEnum.OrganogramTemplate_Delete)]
    [HasLicenseFeature("OrganogramTemplate")]
    public async Task<IActionResult> DeleteOrganogramTemplate(Guid templateId)
    {
        return this.Ok(await templateService.DeleteOrganogramTemplate(templateId));
    }

    /// <summary>
    /// FromQuery on a complex type binds each of its properties from its own query-string key.
    /// </summary>
    [HttpGet("template-details")]
    public async Task<IActionResult> TemplateList([FromQuery] GetSimulationDetailsSearchContract simulationDetailsSearchContract)
    {
        return this.Ok(await templateService.GetMissionTemplate(simulationDetailsSearchContract));
    }

    /// <summary>
    /// The question mark makes the id segment optional, so a request to template-details with no id
    /// binds id as null and passes that null to SaveTemplateDetails unchanged.
    /// </summary>
    [HttpPost("template-details/{id:Guid?}")]
    public async Task<IActionResult> SaveTemplateDetails(Guid? id, [FromBody] SimulationDetailsContract simulationDetailsContract)
    {
        return this.Ok(await templateService.SaveTemplateDetails(id, simulationDetailsContract));
    }

    /// <summary>
    /// As with template-details, a missing id segment reaches DuplicateTemplate as null.
    /// </summary>
    [HttpPost("duplicate/{id:Guid?}")]
    public async Task<IActionResult> DuplicateTemplate(Guid? id)
    {
        return this.Ok(await templateService.DuplicateTemplate(id));
    }
}
