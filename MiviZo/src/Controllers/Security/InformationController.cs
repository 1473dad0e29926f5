/*
 * Serves the file at PathHelper.SecurityFilePath as plain text at .well-known/security.txt to
 * anonymous callers, using that file's own name as the download name.
 */
using Common;
using DomainServices.Interfaces.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;


namespace MiviZo.Controllers.Security;

[AllowAnonymous]
[Route(".well-known")]
public class InformationController : Controller
{

    [HttpGet("security.txt")]
    public async Task<IActionResult> Get()
    {
        return await Task.FromResult(PhysicalFile(PathHelper.SecurityFilePath,
            "text/plain",
            Path.GetFileName(PathHelper.SecurityFilePath)));
    }
    
}
