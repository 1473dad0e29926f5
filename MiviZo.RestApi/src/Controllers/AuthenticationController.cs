/*
 * Exposes sign-in, token refresh, logout and user resource lookups over HTTP. Every action is a
 * thin wrapper that forwards its input to the injected IAuthenticationRestApiService and turns the
 * result into a response. Only the user-resources and logout-other-sessions actions carry
 * [Authorize]; authenticate, refresh-token and logout have no attribute of their own. RefreshToken
 * is the only action that inspects the service result before choosing a status code.
 */
using MiviZo.RestApi.Contracts.Authentication;
using MiviZo.RestApi.Controllers.Base;
using MiviZo.RestApi.Interfaces;
using Common.Exceptions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace MiviZo.RestApi.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route($"api/v{{version:apiVersion}}/{RestApiConstants.RestApiPath}/authentication")]
public class AuthenticationController : BaseRestApiController
{
    /// <summary>
    /// Set once in the constructor; every action delegates its work to this service.
    /// </summary>
    private readonly IAuthenticationRestApiService authenticationService;


    public AuthenticationController(IAuthenticationRestApiService authenticationService)
    : base()
    {
        this.authenticationService = authenticationService;
    }

    [HttpPost("authenticate")]
    [SwaggerResponse(200, null, typeof(AuthenticationResultRestApiContract))]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<IActionResult> Authenticate([FromBody] AuthenticationRestApiContract authenticationContract)
    {
        // The service result is wrapped in a 200 without any check, so this action never chooses
        // another status by itself; any other outcome can only come from an exception thrown by
        // the service.
        return (Ok(await authenticationService.AuthenticateAsync(authenticationContract)));
    }

    #region User resource and department

    [HttpPost]
    [Route("user-resources")]
    [SwaggerResponse(200, "Get User Resources And Departments Info", typeof(global::Contracts.Security.LoginResourcesAndDepartmentsWithChildrenInfoContract))]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    [SwaggerResponse(404, null, typeof(string))]
    [Authorize]
    public async Task<global::Contracts.Security.LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfo(AuthenticationRestApiContract authenticationContract)
    {
        // Under [ApiController] the complex contract parameter is bound from the body even without
        // [FromBody]. The contract is returned directly rather than through IActionResult, so MVC
        // serializes it as the response.
        return (await authenticationService.GetUserResourcesAndDepartmentsInfo(authenticationContract));
    }

    #endregion


    [HttpPost("logout-other-sessions")]
    [SwaggerResponse(200)]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    [Authorize]
    [Common.Attributes.UserSessions.ForceSessionOverride]
    [Common.Attributes.UserSessions.IgnoreSingleUserSessionFilter]
    public async Task<IActionResult> LogoutOtherSessions()
    {
        // Takes no input, so the service call gets nothing from the request body. It is awaited
        // before Ok, so an exception from the service prevents the 200.
        await authenticationService.LogoutOtherSessionsAsync();
        return (Ok());
    }


    [HttpPost("refresh-token")]
    [SwaggerResponse(200, null, typeof(RefreshAuthenticationTokenResultRestApiContract))]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<IActionResult> RefreshToken([FromBody] RefreshAuthenticationTokenRestApiContact refreshAuthenticationTokenContact)
    {
        RefreshAuthenticationTokenResultRestApiContract response = await authenticationService.RefreshToken(refreshAuthenticationTokenContact);

        // A failed refresh becomes a bare 401 with no body, so the client never sees the failed
        // contract; only a successful result is sent back with 200.
        if (!response.Success)
        {
            return (Unauthorized());
        }

        return (Ok(response));
    }


    [HttpDelete("logout")]
    [SwaggerResponse(200, null, typeof(RefreshAuthenticationTokenResultRestApiContract))]
    [SwaggerResponse(400, null, typeof(CX5BadRequestObjectResult))]
    [SwaggerResponse(401, description: "Unauthorized")]
    [SwaggerResponse(500, null, typeof(ServerErrorResult))]
    public async Task<IActionResult> Logout()
    {
        // Awaits the service logout and then returns an empty 200; the client receives no response
        // body.
        await authenticationService.Logout();
        return (Ok());
    }
}
