/*
 * Exposes admin endpoints for predefined resources. It handles listing with optional paging and
 * search, create, edit and bulk delete, and blank and edit forms. It also runs several lookups
 * that tell a form whether an external id, a name and service type pair, a telemetry id or an opta
 * value is already in use. Each action forwards to IResourceService and returns the service result
 * with 200. The class requires authentication and the "ResourcesPredefined" license feature, and
 * the write actions are marked AllowClientDataAdmin.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Enums;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [Route("api/admin/resources")]

  [Authorize]
  [ApiController]
  [HasLicenseFeature("ResourcesPredefined")]
  public class ResourcesController : ControllerBase
  {
    private readonly IResourceService resourceService;

    public ResourcesController(IResourceService resourceService)
    {
      this.resourceService = resourceService;
    }

    [HttpGet]
    public async Task<IActionResult> GetAll()
    {
      // This passes the fixed arguments skip 0, take -1 and an empty search text. It differs from
      // the infinite-load route only in those values; how -1 is treated is left to the service.
      return Ok(await resourceService.GetAll(0, -1, ""));
    }

    [HttpGet("infinite-load")]
    public async Task<IActionResult> GetAll(
      [FromQuery] int skip,
      [FromQuery] int take,
      [FromQuery] string searchText)
    {
      return Ok(await resourceService.GetAll(skip, take, searchText));
    }

    [HttpPost]
    [AllowClientDataAdmin]
    public async Task<IActionResult> Add([FromBody] AddEditResourceContract addContract)
    {
      return Ok(await resourceService.Add(addContract));
    }
    [HttpPut("{id}")]
    [AllowClientDataAdmin]
    public async Task<IActionResult> Edit(Guid id, [FromBody] AddEditResourceContract editContract)
    {
      // The route id replaces the body Id, so the URL decides which resource is edited.
      editContract.Id = id;
      return Ok(await resourceService.Edit(editContract));
    }

    [HttpDelete]
    [AllowClientDataAdmin]
    public async Task<IActionResult> DeleteMany([FromBody] ListIdsContract ids)
    {
      return Ok(await resourceService.DeleteMany(ids));
    }

    [HttpGet("form")]
    public async Task<IActionResult> GetForm()
    {
      return Ok(await resourceService.GetForm());
    }

    [HttpGet("form/{id}")]
    public async Task<IActionResult> GetEditForm(Guid id)
    {
      return Ok(await resourceService.GetEditForm(id));
    }

    [HttpGet("external-id-exists")]
    public async Task<IActionResult> ExternalIdExists(string? externalId, Guid? excludeResourceId)
    {
      // externalId is nullable, so the check still runs when the query omits it and the service
      // receives null.
      return Ok(await resourceService.GetExternalIdExists(externalId, excludeResourceId));
    }

    [HttpGet("name-and-servicetype-already-used")]
    public async Task<IActionResult> CountResourcesWithNameAndServiceType(string resourceName, Common.Enums.EntityEnums.ResourceServicesEnum serviceType, Guid? excludeResourceId)
    {
      // The result is the service's count for the given name and service type. excludeResourceId
      // is optional and passed through as given.
      return Ok(await resourceService.CountResourcesWithNameAndServiceType(resourceName, serviceType, excludeResourceId));
    }

    [HttpGet("telemetry-id-already-used")]
    public async Task<IActionResult> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId)
    {
      return Ok(await resourceService.IsTelemetryIdAlreadyUsed(telemetryId, excludeResourceId));
    }

    [HttpGet("monitoringId/{monitoringId}")]
    public async Task<IActionResult> GetResourceByMonitoringId(string monitoringId)
    {
      // The monitoring id is taken from the path segment and passed to the service's device-based
      // lookup.
      return Ok(await resourceService.GetResourceUsingDeviceByMonitorigId(monitoringId));
    }

    [HttpGet("opta-already-used")]
    public async Task<IActionResult> OptaAlreadyUsed(string opta, Guid? excludeResourceDeviceId)
    {
      // Only opta and the excluded resource device id come from the query; the middle argument of
      // IsOptaAlreadyUsed is always null from this endpoint.
      return Ok(await resourceService.IsOptaAlreadyUsed(opta, null, excludeResourceDeviceId));
    }
  }
}
