/*
 * Exposes admin endpoints for resource types. They add, edit, bulk-delete and restore types, list
 * them, check uniqueness and serve blank and edit forms. Each action forwards to
 * IResourceTypeService and wraps the result in a 200 response. The whole class requires the
 * "Resources" license feature. The actions that change data also carry IsNotSynchronizationClient.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using Contracts.Administration.Resources.ResourceView;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.ResourceType;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [ApiController]
  [Route("api/admin/resource-types")]
  [HasLicenseFeature("Resources")]
  public class ResourceTypeController : ControllerBase
  {
    private readonly IResourceTypeService resourceTypeService;

    public ResourceTypeController(IResourceTypeService resourceTypeService)
    {
      this.resourceTypeService = resourceTypeService;
    }

    [HttpPost]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Add(FormResourceTypeInputContract resourceTypeContract)
    {
      return Ok(await resourceTypeService.Add(resourceTypeContract));
    }

    /// <summary>
    /// This uniqueness check is a read, but it is exposed as POST so its input arrives as a body
    /// contract rather than as query values.
    /// </summary>
    [HttpPost("is-unique")]
    public async Task<IActionResult> IsUnique(IsResourceTypeUniqueInputContract inputContract)
    {
      return Ok(await resourceTypeService.IsUniqueAsync(inputContract));
    }

    /// <summary>
    /// Restore needs only the id from the route and sends no body. Like the other writes, it is
    /// closed to synchronization clients.
    /// </summary>
    [HttpPost("{id}/restore")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Restore(Guid id)
    {
      return Ok(await resourceTypeService.Restore(id));
    }

    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
      return Ok(await resourceTypeService.GetAllAsync());
    }

    [HttpPut("{id}")]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Edit(Guid id, FormResourceTypeInputContract editContract)
    {
      // The route id is copied into the contract, so it wins over any Id in the request body.
      editContract.Id = id;
      return Ok(await resourceTypeService.Edit(editContract));
    }

    [HttpDelete]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> DeleteMany(ListIdsContract deleteContract)
    {
      // The ids to delete come in one ListIdsContract bound from the body, so several types can be
      // removed in a single request.
      return Ok(await resourceTypeService.DeleteMany(deleteContract));
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
    {
      return Ok(await resourceTypeService.GetForm());
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
      return Ok(await resourceTypeService.GetEditForm(id));
    }

    
  }
}
