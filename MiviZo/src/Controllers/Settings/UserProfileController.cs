/*
 * Serves the current user's profile under api/profile: each action hands its bound contract to the
 * profile service or the ArcGIS token service and returns the awaited result with a 200 status.
 * The controller holds no state, and the whole class carries Authorize and
 * IgnoreLicenseIsValidFilter.
 */
using MiviZo.ArcgisTokenService;
using MiviZo.Attributes.Authorization;
using Common.Attributes.UserSessions;
using DomainServices.Contracts.Administration.ArcGis;
using DomainServices.Contracts.Maps;
using DomainServices.Contracts.Settings;
using DomainServices.Interfaces.Settings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Settings;

[Route("api/profile")]
[ApiController]
[IgnoreLicenseIsValidFilter]
[Authorize]
public class UserProfileController(IUserProfileService userProfileService, IArcgisTokenService arcgisTokenService) : Controller
{
    [HttpGet]
    public async Task<IActionResult> Get()
    {
        return Ok(await userProfileService.GetProfile());
    }
    
    [HttpPut("edit")]
    public async Task<IActionResult> Edit(EditUserProfileContract contract)
    {
        return Ok(await userProfileService.EditProfile(contract));
    }
    
    /// <summary>
    /// Of these actions, only the password change also carries IgnoreSingleUserSessionFilter.
    /// </summary>
    [HttpPut("change-password")]
    [IgnoreSingleUserSessionFilter]
    public async Task<IActionResult> ChangePassword(ChangePasswordContract contract)
    {
        return Ok(await userProfileService.ChangePassword(contract));
    }
    
    [HttpPost("generate-arcgis-token")]
    public async Task<ActionResult<ArcgisTokenContract>> GenerateArcgisToken(ArcGISSettingContract arcGISSettingContract)
    {
        // The ArcGIS settings come from the request body, and the token contract the service
        // produces is returned unchanged.
        var result = await arcgisTokenService.GenerateTokenWithSpecifiedSettings(arcGISSettingContract);
        return Ok(result);
    }
}
