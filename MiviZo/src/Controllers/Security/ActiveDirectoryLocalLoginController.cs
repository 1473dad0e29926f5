/*
 * Serves the Windows-integrated (Negotiate) side of Active Directory login under
 * api/active-directory. An anonymous probe reports whether AD authentication is switched on. The
 * Negotiate-authenticated caller's Windows identity is then resolved to login details for a site,
 * its departments are listed, and the login is performed. All three of those actions skip the
 * single-user-session filter and user logging, and the last two also pass through
 * ActiveDirectoryAuthFilter before reaching the proxy service.
 */
using MiviZo.Attributes.Authorization;
using MiviZo.Filters;
using Common.Attributes.UserSessions;
using Common.Enums;
using Common.Extensions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.ActiveDirectory;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Security;

[ApplicationModule(ApplicationModuleEnum.Security)]
[IgnoreLicenseIsValidFilter]
[Route("api/active-directory")]
public class ActiveDirectoryLocalLoginController : Controller
{
    private readonly ISecurityService securityService;
    private readonly IActiveDirectoryAuthorizationProxyService activeDirectoryAuthorizationService;

    public ActiveDirectoryLocalLoginController(
        ISecurityService securityService, 
        ILoginService loginService, 
        IActiveDirectoryAuthorizationProxyService activeDirectoryAuthorizationService
        )
    {
        this.securityService = securityService;
        this.activeDirectoryAuthorizationService = activeDirectoryAuthorizationService;
    }


    /// <summary>
    /// Reachable without authentication, so a client can call it before any Negotiate handshake to
    /// decide whether to offer AD login at all.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("check-ad-active")]
    public IActionResult CheckIsActiveDirectoryAuthActive()
    {
        var res = securityService.CheckIsActiveDirectoryAuthActive();

        return Ok(res);
    }

    [HttpGet("login-ad-details")]
    [IgnoreSingleUserSessionFilter, DisableUserLogging]
    [Authorize(AuthenticationSchemes = "Negotiate")]
    public async Task<IActionResult> GetLoginActiveDirectoryDetails([FromQuery] string siteCode)
    {
        // The user name comes from the authenticated Windows identity rather than from the
        // request, so this action only answers for the account that negotiated; only siteCode is
        // caller-supplied.
        var userName = User.Identity.GetWindowsIdentityName();
        var res = await activeDirectoryAuthorizationService.GetLoginActiveDirectoryDetailsAsync(userName, siteCode);

        return Ok(res);
    }

    [HttpPost("user-departments")]
    [IgnoreSingleUserSessionFilter, DisableUserLogging]
    [Authorize(AuthenticationSchemes = "Negotiate")]
    [ServiceFilter(typeof(ActiveDirectoryAuthFilter))]
    public async Task<IActionResult> GetUserDepartments([FromBody] ActiveDirectoryUserSiteContract userSiteContract)
    {
        // The contract is forwarded unchanged; license and user checks are made inside the proxy
        // service, not here.
        var userDepartmentsInfo = await activeDirectoryAuthorizationService.GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(userSiteContract);

        return Ok(userDepartmentsInfo);
    }


    [HttpPost]
    [IgnoreSingleUserSessionFilter, DisableUserLogging]
    [Authorize(AuthenticationSchemes = "Negotiate")]
    [ServiceFilter(typeof(ActiveDirectoryAuthFilter))]
    public async Task<IActionResult> Login([FromBody] ActiveDirectoryLoginContract loginContract)
    {

        // The proxy service performs the login and its result is returned as is with 200.
        var loginResult = await activeDirectoryAuthorizationService.LoginUser(loginContract);

        return Ok(loginResult);
    }
    

}
