/*
 * Exposes admin HTTP endpoints to list, create, edit and bulk-delete resource group name hints.
 * Every action hands its input straight to IResourceGroupNameHintService and wraps the result in a
 * 200 response. Routing, authentication and the "ResourcesGroups" license-feature check apply to
 * the whole class. The three write actions also carry IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [ApiController]
  [Authorize]
  [Route("api/admin/resource-group-name-hint")]
  [HasLicenseFeature("ResourcesGroups")]
  public class ResourceGroupNameHintController : ControllerBase
  {
    private readonly IResourceGroupNameHintService resourceGroupNameHintService;
    public ResourceGroupNameHintController(IResourceGroupNameHintService resourceGroupNameHintService)
    {
      this.resourceGroupNameHintService = resourceGroupNameHintService;
    }

    [HttpGet]
    public IActionResult GetAll()
    {
      // Unlike the other actions, the service call here is synchronous and is not awaited.
      return Ok(resourceGroupNameHintService.GetAll());
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add([FromBody] ResourceGroupNameHintInputContract addContract)
    {
      return Ok(await resourceGroupNameHintService.Add(addContract));
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, ResourceGroupNameHintInputContract editContract)
    {
      // The route id overwrites any Id sent in the body, so the URL alone decides which hint is
      // edited.
      editContract.Id = id;
      return Ok(await resourceGroupNameHintService.Edit(editContract));
    }

    /// <summary>
    /// There is no id in the route here; the ids to delete arrive in the ListIdsContract, which
    /// ApiController binds from the request body.
    /// </summary>
    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
      return Ok(await resourceGroupNameHintService.DeleteMany(deleteContract));
    }
  }
}
