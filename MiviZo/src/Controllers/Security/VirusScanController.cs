/*
 * Checks an uploaded file under api/virus-scan for authenticated callers, with the
 * license-validity filter skipped.
 */
using MiviZo.Attributes.Authorization;
using DomainServices.Attributes;
using DomainServices.Interfaces.Administration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Security
{
    [ApiController]
    [Route("api/virus-scan")]
    [IgnoreLicenseIsValidFilter]
    [Authorize]
    public class VirusScanController : ControllerBase
    {
        [HttpPost("check")]
        [VirusScan]
        public IActionResult Check([FromForm] IFormFile file)
        {
            // The action ignores the file and returns 204 once the attributes above have let the
            // request reach it.
            return NoContent();
        }
    }
}
