/*
 * Accepts error reports posted by the client at api/client-error/log and hands them to the client
 * error service together with details built from the current HTTP request, then answers with an
 * empty 200.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Security;

[IgnoreLicenseIsValidFilter]
[Route("api/client-error")]
public class ClientErrorController: Controller
{
    private readonly IClientErrorService clientErrorService;

    public ClientErrorController(IClientErrorService clientErrorService)
    {
        this.clientErrorService = clientErrorService;
    }
    
    [HttpPost("log")]
    public async Task<IActionResult> LogClientError([FromBody] ClientErrorContract clientErrorContract)
    {
        // Built from the live request before the awaited call, so the service receives this
        // request's details.
        var clientRequestContract = new ClientRequestContract(HttpContext.Request);
        await clientErrorService.LogClientError(clientErrorContract, clientRequestContract);

        return Ok();
    }
    
}
