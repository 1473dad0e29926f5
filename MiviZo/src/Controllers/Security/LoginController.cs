/*
 * Handles authentication and session endpoints: login, logout, the close beacon, token refresh,
 * the current session, and login-time lookups of departments, resources, permissions, UI settings
 * and license information. Each action mostly forwards to a security, login, permission, settings
 * or license service. The class is exempt from the license-validity filter, and only some actions
 * require [Authorize]. Login checks configuration and identity provider settings before it
 * delegates. Close parses its body by hand, and RefreshToken turns a failed refresh into 401.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Common.Attributes.UserSessions;
using MiviZo.Attributes.Authorization;
using MiviZo.Infrastructure.UserSession.Models;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Licensing;
using DomainServices.Contracts.Mission;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Security.Permissions;
using Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace MiviZo.Controllers.Security;

[Route("api/[controller]")]
[IgnoreLicenseIsValidFilter]
public class LoginController : Controller
{
    private readonly IConfiguration _configuration;
    private readonly ISecurityService _securityService;
    private readonly IUserSessionManager _userSessionManager;
    private readonly ILoginService _loginService;
    private readonly ISiteSettingsProvider _siteSettingsProvider;
    private readonly IUserPermissionService _userPermissionService;
    private readonly IUiSettingsService _userSettingsService;
    private readonly ILicenseManager _licenseManager;

    public LoginController(IConfiguration configuration, ISecurityService securityService,
        IUserSessionManager userSessionManager, ILoginService loginService, ISiteSettingsProvider siteSettingsProvider,
        IUserPermissionService userPermissionService, IUiSettingsService userSettingsService, ILicenseManager licenseManager)
    {
        _configuration = configuration;
        _securityService = securityService;
        _userSessionManager = userSessionManager;
        _loginService = loginService;
        _siteSettingsProvider = siteSettingsProvider;
        _userPermissionService = userPermissionService;
        _userSettingsService = userSettingsService;
        _licenseManager = licenseManager;
    }

    [HttpGet("me")]
    [Authorize]
    public async Task<ActionResult<GetCurrentUserSessionContract>> Get()
    {
        // The session supplies roles, department station, opened missions and identity fields. The
        // departments flag comes separately from site settings.
        var result = await _userSessionManager.GetCurrentUserSession();

        var sessionContract = new GetCurrentUserSessionContract
        {
            ActiveRoles = result.ActiveRoles,
            DepartmentStationId = result.DepartmentStationId,
        };
        
        sessionContract.DepartmentsUsageEnabled = await _siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);

        // Select is lazy: the mission ids are projected when the response is serialized, not here.
        sessionContract.OpenedMissionIDs = result.OpenedMissions.Select(x => x.MissionId);
        sessionContract.Roles = result.AllowedRoles;
        sessionContract.SiteID = result.SiteId;
        sessionContract.UserID = result.UserId;
        sessionContract.UserType = result.UserType;
        sessionContract.AdministratorUserSubtype = result.AdministratorUserSubtype;

        return Ok(sessionContract);
    }

    [HttpPost]
    public async Task<IActionResult> Login([FromBody] LoginContract loginContract)
    {
        // A missing configuration key reads as false, which allows password login. Both the flag
        // and an enabled external provider are needed to refuse. A true flag with a disabled
        // provider still falls through to password login.
        if (_configuration.GetValue<bool>("UseOAuthOnlyAuthentication"))
        {
            ExternalIdentityProviderSettings oauthConfig = await _loginService.GetExternalIdentityProviderSettings();
            if (oauthConfig.IsEnabled)
                return BadRequest("Authentication is disabled. Please use OAuth provider to login.");
        }

        // The body contract is wrapped before the call. The false argument is passed as a fixed
        // value.
        LoginResultContract login = await _loginService.LoginUser(new LoginWrapperContract(loginContract), false);

        return Ok(login);
    }

    [HttpDelete]
    public async Task<IActionResult> Logout()
    {
        // The login service closes the session itself; this action only acknowledges it with an
        // empty 200.
        await _loginService.LogoutUser();
        return Ok();
    }

    [HttpPost("close")]
    public async Task<IActionResult> Close()
    {
        // The body is read as raw UTF-8 and parsed with System.Text.Json instead of [FromBody], so
        // binding does not depend on the request's content type. The token comes from the body,
        // not from an Authorization header.
        var beaconRequest = await ReadBeaconRequest();
        await _loginService.SetUserToLogout(beaconRequest.AccessToken);
        return Ok();
    }
    
    /// <summary>
    /// The body does nothing. A 200 only shows the request got past [Authorize] and the filters in
    /// front of it; a rejection comes from that layer.
    /// </summary>
    [HttpGet("sustain-session-ping")]
    [Authorize]
    public async Task<IActionResult> SustainSessionPing()
        => Ok();

    [HttpPost("logout-other-sessions")]
    [Authorize]
    [ForceSessionOverride]
    [DisableUserLogging]
    [IgnoreSingleUserSessionFilter]
    public async Task<IActionResult> LogoutOtherSessions()
    {
        // This call is reached only through the attributes above, which include the override of
        // the single-session filter.
        await _loginService.LogoutOtherSessions(false);
        return Ok();
    }

    [HttpPost("login-details")]
    public async Task<IActionResult> GetLoginDetails([FromBody] UserSiteContract userSiteContract)
    {
        // Only the login and site strings from the body reach the security service.
        LoginExtendedDetailsContract loginDetails =
            await _securityService.GetLoginExtendedDetails(userSiteContract.Login, userSiteContract.Site);

        return Ok(loginDetails);
    }

    [HttpPost("user-resources")]
    public async Task<IActionResult> GetUserResources([FromBody] UserSiteContract userSiteContract)
    {
        // Both this and user-departments wrap the body in UserSiteWrapperContract. The service
        // method name shows that license and user checks happen inside it.
        LoginResourcesAndDepartmentsWithChildrenInfoContract result = await _securityService.GetUserResourcesAndDepartmentsInfoWithCheckingLicenseAndAuthUser(new UserSiteWrapperContract(userSiteContract));

        return Ok(result);
    }

    [HttpPost("user-departments")]
    public async Task<IActionResult> GetUserDepartments([FromBody] UserSiteContract userSiteContract)
    {
        LoginDepartmentsWithChildrenInfoContract result = await _securityService.GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(new UserSiteWrapperContract(userSiteContract));

        return Ok(result);
    }

    [HttpGet("departments/{site}")]
    public async Task<IActionResult> GetDepartments(string site)
    {
        // Unlike the POST lookups, the site here comes from the route segment.
        LoginDepartmentsWithChildrenInfoContract result = await _securityService.GetDepartmentsBySiteInfo(site);
        return Ok(result);
    }

    [HttpGet("mission-modules-permissions")]
    public async Task<IActionResult> GetMissionModulesPermission()
    {
        // Mission-module and general-module permissions come from separate service calls and
        // return separate contracts.
        MissionModulesPermissionsResultContract result = await _userPermissionService.GetMissionModulePermissions();

        return Ok(result);
    }

    [HttpGet("general-modules-permissions")]
    public async Task<IActionResult> GetGeneralModulesPermission()
    {
        NonMissionModulesPermissionsResultContract result = await _userPermissionService.GetGeneralModulesPermission();

        return Ok(result);
    }

    [HttpGet("ui-settings")]
    public async Task<IActionResult> GetSettings()
    {
        // The settings come from the UI settings service, although the field is named
        // _userSettingsService.
        UiSettingsContract result = await _userSettingsService.Get();

        return Ok(result);
    }

    [HttpPost("refresh-token")]
    public async Task<IActionResult> RefreshToken([FromBody] RefreshTokenContract refreshTokenContract)
    {
        // The service decides whether the refresh token is valid; this action only maps its result
        // to an HTTP response.
        RefreshTokenResultContract result = await _securityService.RefreshToken(refreshTokenContract);
        

        if (!result.Success)
        {
            // A failed refresh returns a bare 401 with no body, so the client learns nothing about
            // why it failed.
            return Unauthorized();
        }

        // Only Success, Token, RefreshToken and Expires are copied into a new contract, so any
        // other values on the service result do not reach the client.
        var contract = new RefreshTokenResultContract
        {
            Success = result.Success,
            Token = result.Token,
            RefreshToken = result.RefreshToken,
            Expires = result.Expires
        };

        return Ok(contract);
    }
    
    [HttpGet("license-general-information")]
    public async Task<ActionResult<LicenseGeneralInformationContract>> GetLicenseGerneralInformation()
    {
        // The action passes the license manager's general information through unchanged.
        var result = await _licenseManager.GetLicenseGeneralInformation();

        return Ok(result);
    }

    private async Task<BeaconCloseRequest?> ReadBeaconRequest()
    {
        // With the default constructor, disposing the StreamReader also closes Request.Body, so
        // the body is consumed after this call.
        using var reader = new StreamReader(Request.Body, System.Text.Encoding.UTF8);
        string payload = await reader.ReadToEndAsync();

        // System.Text.Json matches property names case-sensitively by default, so the JSON keys
        // must match BeaconCloseRequest exactly, for example AccessToken. A body of the literal
        // null deserializes to null.
        return JsonSerializer.Deserialize<BeaconCloseRequest>(payload);
    }
}
