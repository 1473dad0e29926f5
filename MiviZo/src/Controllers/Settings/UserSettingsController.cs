/*
 * Reads and writes the current user's UI language setting under api/settings/user by passing a
 * property selector to the generic user settings service.
 */
using Common.Enums;
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Settings;
using DomainServices.Interfaces.Settings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Settings;

[Route("api/settings/user")]
[Authorize]
[Produces("application/json")]
[IgnoreLicenseIsValidFilter]
public class UserSettingsController(IUserSettingsService userSettingsService) : Controller
{
    [HttpGet("language")]
    public async Task<IActionResult> GetUiLanguageSetting()
    {
        // The lambda picks which setting the generic service reads, and the write below uses the
        // same selector.
        var setting = await userSettingsService.GetUserSetting(s => s.UiLanguage);

        return Ok(setting);
    }
    
    /// <summary>
    /// The license feature gates only this write, so reading the language needs just authorization.
    /// </summary>
    [HttpPut("language")]
    [HasLicenseFeature(nameof(Licensing.LicenseFeatures.ChooseLanguage))]
    public async Task<IActionResult> SetUiLanguageSettings([FromBody] SetUserSettingContract<Language> setSettingContract)
    {
        var result = await userSettingsService.SetUserSetting(s => s.UiLanguage, setSettingContract.Value);
        return Ok(result);
    }
}
