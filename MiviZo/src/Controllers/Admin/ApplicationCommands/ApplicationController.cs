/*
 * Authenticated endpoints under api/app. Three of them ask IHostControl to shut the host down and
 * answer 202 Accepted, and one is a ping. The class carries IgnoreLicenseIsValidFilter.
 */
using MiviZo.Attributes.Authorization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Services.Application;

namespace MiviZo.Controllers.Admin.ApplicationCommands;

[ApiController]
[Route("api/app")]
[IgnoreLicenseIsValidFilter]
[Authorize()]
public class ApplicationController : ControllerBase
{
    private readonly IHostControl hostControl;

    public ApplicationController(IHostControl hostControl)
    {
        this.hostControl = hostControl;
    }

    [HttpGet("restart")]
    public ActionResult RestartApp()
    {
        hostControl.RequestShutdown(EHostShutdownReason.Restart);

        return Accepted("Restart requested");
    }

    [HttpGet("reset")]
    public ActionResult ResetApp()
    {
        // Uses the same Restart reason as RestartApp; only the response text differs.
        hostControl.RequestShutdown(EHostShutdownReason.Restart);

        return Accepted("Reset requested");
    }

    [HttpGet("shutdown")]
    public ActionResult ShutdownApp()
    {
        // The only endpoint that passes the Normal reason instead of Restart.
        hostControl.RequestShutdown(EHostShutdownReason.Normal);

        return Accepted("Shutdown requested");
    }

    /// <summary>
    /// Answers 200 with "pong" and calls no service.
    /// </summary>
    [HttpGet("ping")]
    public ActionResult PingApp()
    {
        return Ok("pong");
    }
}
