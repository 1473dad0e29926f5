/*
 * Sends agent authentication requests to the injected authentication service: signing in, ending
 * the caller's other sessions, and refreshing a token. Each action forwards its input to the
 * service and turns the outcome into an HTTP status.
 */
using Common.Attributes.UserSessions;
using MiviZo.AgentsApi.Contracts;
using MiviZo.AgentsApi.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.AgentsApi.Controllers
{
    [Route("api/agents-api/authentications")]
    public class AuthenticationsController : Controller
    {
        private readonly IAuthenticationService authenticationService;
        public AuthenticationsController(IAuthenticationService authenticationService)
        {
            this.authenticationService = authenticationService;
        }

        /// <summary>
        /// Authenticate and refresh-token have no [Authorize], so callers without a current
        /// authenticated session can reach them; logout-other-sessions requires one.
        /// </summary>
        [HttpPost]
        [Route("authenticate")]
        public async Task<IActionResult> Authenticate([FromBody] AuthenticationContract authenticationContract)
        {
            // Returns 200 with the service result whatever it contains; unlike refresh-token, no
            // success check is made here.
            return Ok(await authenticationService.AuthenticateAsync(authenticationContract));
        }

        [HttpPost]
        [Route("logout-other-sessions")]
        [Authorize]
        [IgnoreSingleUserSessionFilter]
        public async Task<IActionResult> LogoutOtherSessions()
        {
            await authenticationService.LogoutOtherSessionsAsync();
            return Ok();
        }

        [HttpPost]
        [Route("refresh-token")]
        public async Task<IActionResult> RefreshToken([FromBody] RefreshAuthenticationTokenContact refreshAuthenticationTokenContact)
        {
            var response = await authenticationService.RefreshToken(refreshAuthenticationTokenContact);

            // A failed refresh gives a bare 401 and drops the response body; only a successful
            // response is returned to the caller.
            if (!response.Success)
            {
                return Unauthorized();
            }

            return Ok(response);
        }
    }
}
