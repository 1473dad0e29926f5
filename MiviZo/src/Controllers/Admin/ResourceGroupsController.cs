/*
 * Exposes admin endpoints for resource group templates. They create, edit, bulk-delete and list
 * templates, fetch blank and edit forms, and check whether a name and service type pair is already
 * taken. Each action forwards to IResourceGroupTemplateService and returns its result with 200.
 * The class requires authentication and the "ResourcesPredefinedGroups" license feature. The write
 * actions are marked AllowClientDataAdmin instead of the IsNotSynchronizationClient used by the
 * other controllers here.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources.ResourcesGroups;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [Route("api/admin/resource-groups")]
  [Authorize]
  [ApiController]
  [HasLicenseFeature("ResourcesPredefinedGroups")]
  public class ResourceGroupsController : ControllerBase
  {
    private readonly IResourceGroupTemplateService resourcesGroupsService;

    public ResourceGroupsController(IResourceGroupTemplateService resourcesService)
    {
      this.resourcesGroupsService = resourcesService;
    }

    [HttpPost]
    [AllowClientDataAdmin]
    public async Task<IActionResult> Add([FromBody] AddEditResourceGroupFormInputContract addContract)
    {
      return Ok(await resourcesGroupsService.Add(addContract));
    }

    [HttpPut("{id}")]
    [AllowClientDataAdmin]
    public async Task<IActionResult> Edit(Guid id, [FromBody] AddEditResourceGroupFormInputContract editContract)
    {
      // The id in the route replaces whatever Id the body carried before the service sees the
      // contract.
      editContract.Id = id;
      return Ok(await resourcesGroupsService.Edit(editContract));
    }

    [HttpDelete]
    [AllowClientDataAdmin]
    public async Task<IActionResult> DeleteMany([FromBody] ListIdsContract ids)
    {
      return Ok(await resourcesGroupsService.DeleteMany(ids));
    }

    [HttpGet()]
    public async Task<IActionResult> GetAll()
    {
      return Ok(await resourcesGroupsService.GetAll());
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
    {
      // Returns the blank form used to create a template; GetEditForm below returns the same kind
      // of form filled for one id.
      return Ok(await resourcesGroupsService.GetForm());
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
      return Ok(await resourcesGroupsService.GetEditForm(id));
    }

    [HttpGet("name-and-servicetype-already-used")]
    public async Task<IActionResult> IsNameAndServiceTypeAlreadyUsed(string resourceName, Common.Enums.EntityEnums.ResourceServicesEnum serviceType, Guid? excludeResourceId)
    {
      // All three values bind from the query string. excludeResourceId is optional and reaches the
      // service as null when it is omitted.
      return Ok(await resourcesGroupsService.IsNameAndServiceTypeAlreadyUsed(resourceName, serviceType, excludeResourceId));
    }
  }
}
