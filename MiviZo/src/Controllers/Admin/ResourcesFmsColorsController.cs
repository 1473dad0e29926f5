/*
 * Reads and saves the FMS colour settings used for resources. It requires authentication and the
 * "ResourcesPredefined" license feature. Unlike the other controllers here, both actions return
 * the service's typed result directly instead of an IActionResult, so ASP.NET serializes it as a
 * 200 response.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin
{
  [Route("api/admin/resources/fms-colors")]

  [Authorize]
  [ApiController]
  [HasLicenseFeature("ResourcesPredefined")]

  public class ResourcesFmsColorsController:ControllerBase
  {
    /// <summary>
    /// The service is kept in a get-only property that is assigned once by the expression-bodied
    /// constructor.
    /// </summary>
    private IResourcesFmsColorsService FmsColorsService { get; }
    public ResourcesFmsColorsController(IResourcesFmsColorsService fmsColorsService) => FmsColorsService = fmsColorsService;

    [HttpGet]
    public async Task<List<ResourcesFmsColorsContract>> GetAll() => await FmsColorsService.GetAllFmsColors();

    [HttpPost("add-update")]
    public async Task<AddOperationResultContract> AddOrUpdateFmsColors([FromBody] List<ResourcesFmsColorsContract> contract)
    {
      // The whole colour list is posted in one body, and the service decides for each entry
      // whether to add or update it.
      return await FmsColorsService.AddOrUpdateFmsColors(contract);
    }
  }
}
