/*
 * Serves the site's external identity provider settings to authenticated callers, reading them on
 * GET and replacing them on PUT through the shared site settings provider, which both actions
 * select with the same property expression.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/openid")]
[IsNotSynchronizationClient]
[HasLicenseFeature("AdministrationSystemOther")]
public class ExternalIdentityProviderSettingsController : ControllerBase
{
    private readonly ISiteSettingsProvider _siteSettingsProvider;

    public ExternalIdentityProviderSettingsController(ISiteSettingsProvider sitedSettingsProvider)
        => _siteSettingsProvider = sitedSettingsProvider;

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        var result = await _siteSettingsProvider.GetValueAsync(n => n.ExternalIdentityProviderSettings);
        return Ok(result);
    }

    [HttpPut]
    public async Task<IActionResult> Put(ExternalIdentityProviderSettings modifyContract)
    {
        await _siteSettingsProvider.SetValueAsync(n => n.ExternalIdentityProviderSettings, modifyContract);

        // The value is read back after the write so the response reflects what the provider stored
        // rather than echoing the request body.
        var result = await _siteSettingsProvider.GetValueAsync(n => n.ExternalIdentityProviderSettings);

        return Ok(result);
    }
}
