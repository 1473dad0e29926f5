/*
 * Exposes admin endpoints for resource views. They add, edit, bulk-delete and list views and serve
 * blank and edit forms. Each call is passed to IResourceViewService and its result is returned
 * with 200. The class requires the "Resources" license feature. Its write actions carry
 * IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Enums;
using Contracts.Administration.Resources.ResourceView;
using DomainServices.Contracts.Common;
using Interfaces.Administration.Resources.ResourceView;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [ApiController]
  [Route("api/admin/resource-views")]
  [HasLicenseFeature("Resources")]
  public class ResourceViewController : ControllerBase
  {
    private readonly IResourceViewService resourceViewService;

    public ResourceViewController(IResourceViewService resourceViewService)
    {
      this.resourceViewService = resourceViewService;
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(AddEditResourceViewFormInputContract resourceTypeContract)
    {
      return Ok(await resourceViewService.Add(resourceTypeContract));
    }

    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
      return Ok(await resourceViewService.GetAll());
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, AddEditResourceViewFormInputContract editContract)
    {
      // The route id is set on the contract before the edit, overriding any Id in the body.
      editContract.Id = id;
      return Ok(await resourceViewService.Edit(editContract));
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
      // The ids of the views to remove arrive together in the request body.
      return Ok(await resourceViewService.DeleteMany(deleteContract));
    }

    [HttpGet("form")]
    public IActionResult GetForm()
    {
      // GetForm is the one synchronous action here; the blank view form comes back from the
      // service without an await.
      return Ok(resourceViewService.GetForm());
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
      return Ok(await resourceViewService.GetEditForm(id));
    }
  }
}
