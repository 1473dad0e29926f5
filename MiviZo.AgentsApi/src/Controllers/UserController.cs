/*
 * Tells a caller whether the supplied contract can be authenticated, returning the service's
 * boolean wrapped in a result contract.
 */
using Microsoft.AspNetCore.Mvc;

using MiviZo.AgentsApi.Contracts;
using MiviZo.AgentsApi.Interfaces;

namespace MiviZo.AgentsApi.Controllers;

[Route("api/v{version:apiVersion}/agents-api/user")]
[ApiController]
[ApiVersion("2.0")]
public class UserController : Controller
{
    private readonly IAuthenticationService authenticationService;

    public UserController(IAuthenticationService authenticationService)
    {
        this.authenticationService = authenticationService;
    }

    /// <summary>
    /// Unlike the other actions in these controllers, this one has no Authorize attribute. It
    /// returns the contract type directly instead of an IActionResult.
    /// </summary>
    [HttpPost("can-be-authenticated")]
    public async Task<CanBeAuthenticatedResultContract> CanBeAuthenticated(CanBeAuthenticatedContract contract)
    {
        bool canBeAuthenticated = await authenticationService.CanBeAuthenticated(contract);

        return new CanBeAuthenticatedResultContract { CanBeAuthenticated = canBeAuthenticated };
    }
}
