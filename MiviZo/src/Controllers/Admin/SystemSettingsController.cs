/*
 * Reads and updates system settings on one route. GET returns the service's current settings, and
 * PUT hands the body contract to the service's Modify and returns its result. Both are wrapped in
 * 200 responses. Access is gated by the Authorize attribute and the license-feature attribute on
 * the class.
 */
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Administration.SystemSettings;
using DomainServices.Interfaces.Administration.SystemSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of system settings.
/// </summary>
[Route("api/admin/system-settings-configuration")]
[ApiController]
[Authorize]
[HasLicenseFeature("AdministrationSystemOther")]
public class SystemSettingsController(ISystemSettingsService systemSettingsService) : ControllerBase
{
    /// <summary>
    /// Both actions share this injected service, and the controller adds no checks of its own.
    /// </summary>
    private readonly ISystemSettingsService systemSettingsService = systemSettingsService;

    /// <summary>
    ///     Get system settings
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> Get()
        => Ok(await systemSettingsService.Get());

    /// <summary>
    ///     Modify system settings
    /// </summary>
    [HttpPut]
    public async Task<IActionResult> Put(SystemSettingsContract modifyContract)
        => Ok(await systemSettingsService.Modify(modifyContract));
}
