using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Dto.Administration.LandmarkObjects;
using DomainServices.Interfaces.Administration.ObjectManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing landmark object settings.
/// </summary>
[Route("api/admin/landmark-object-settings")]
[Authorize]
[ApiController]
[HasLicenseFeature("ObjectManagementAdministrationCanChangeOtherSettings")]
public class LandmarkObjectSettingsController : ControllerBase
{
    private readonly ILandmarkObjectSettingsService landmarkObjectSettingsService;

    /// <summary>
    ///     Constructor.
    /// </summary>
    public LandmarkObjectSettingsController(ILandmarkObjectSettingsService landmarkObjectSettingsService)
    {
        this.landmarkObjectSettingsService = landmarkObjectSettingsService;
    }

    /// <summary>
    ///     Gets landmark object settings.
    /// </summary>
    /// <returns>Landmark object settings.</returns>
    [HttpGet]
    public async Task<IActionResult> Get()
    {
        // The class-level HasLicenseFeature attribute applies to this read too, so even viewing
        // the settings needs that feature.
        var result = await landmarkObjectSettingsService.GetSettings();
        return Ok(result);
    }

    /// <summary>
    ///     Updates landmark object settings.
    /// </summary>
    /// <param name="settingsDto">The settings DTO.</param>
    /// <returns>The updated settings.</returns>
    [HttpPut]
    [IsNotSynchronizationClient]
    public async Task<IActionResult> Update(LandmarkObjectSettingsDto settingsDto)
    {
        // The response is whatever UpdateSettings returns, not the posted DTO, so the client sees
        // the service's result.
        var result = await landmarkObjectSettingsService.UpdateSettings(settingsDto);
        return Ok(result);
    }
}
