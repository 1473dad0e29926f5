/*
 * Exposes the same three AD login steps under api/auth/active-directory for callers already
 * authenticated by the default scheme rather than Negotiate. Here the Windows login name arrives
 * in the request body instead of being read from a Windows identity. Login details come from the
 * details service, while departments and the login itself go to the security and login services
 * wrapped in their generic wrapper contracts.
 */
using System.Text.Json;
using MiviZo.Attributes.Authorization;
using Common.Attributes.UserSessions;
using Common.Enums;
using Common.Extensions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Security;

[ApplicationModule(ApplicationModuleEnum.Security)]
[IgnoreLicenseIsValidFilter]
[Route("api/auth/active-directory")]
public class ActiveDirectoryLoginController : Controller
{
    private readonly ISecurityService securityService;
    private readonly ILoginService loginService;
    private readonly IActiveDirectoryLoginDetailsService activeDirectoryLoginDetailsService;

    public ActiveDirectoryLoginController(
        ISecurityService securityService, 
        ILoginService loginService, 
        IActiveDirectoryLoginDetailsService activeDirectoryLoginDetailsService
        )
    {
        this.securityService = securityService;
        this.loginService = loginService;
        this.activeDirectoryLoginDetailsService = activeDirectoryLoginDetailsService;
    }
    
    [HttpPost("login-ad-details")]
    [IgnoreSingleUserSessionFilter]
    [Authorize]
    public async Task<IActionResult> GetAuthLoginActiveDirectoryDetails([FromBody] LoginActiveDirectoryDetailsRequestContract req)
    {
        // Both the Windows login and the site code are taken from the body as sent; nothing in
        // this action compares them with the authenticated user.
        var res = await activeDirectoryLoginDetailsService.GetLoginActiveDirectoryDetailsAsync(req.WindowsIdentityLogin, req.SiteCode);
        return Ok(res);
    }

    [HttpPost("user-departments")]
    [IgnoreSingleUserSessionFilter]
    [Authorize]
    public async Task<IActionResult> GetAuthUserDepartments([FromBody] ActiveDirectoryUserSiteContract userSiteContract)
    {
        // Wrapping the AD contract in UserSiteWrapperContract lets the same security service
        // method serve this controller and the external-provider one.
        var userDepartmentsInfo = await securityService.GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(new UserSiteWrapperContract(userSiteContract));
        return Ok(userDepartmentsInfo);
    }

    [HttpPost("login")]
    [IgnoreSingleUserSessionFilter]
    [Authorize]
    public async Task<IActionResult> AuthLogin([FromBody] ActiveDirectoryLoginContract loginContract)
    {
        // The second argument is false here, while the external identity provider login passes
        // true for the same call.
        var loginResult = await loginService.LoginUser(new LoginWrapperContract(loginContract), false);

        return Ok(loginResult);
    }

}
