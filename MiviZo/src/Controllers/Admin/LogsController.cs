using DomainServices.Contracts.Administration.Logs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for interacting with logs.
/// </summary>
[Route("api/admin/logs")]
[ApiController]
[Authorize]
public class LogsController : ControllerBase
{
    private readonly DomainServices.Interfaces.Administration.Logs.ILogsProcessingService logsProcessingService;

    /// <summary>
    ///     Constructor.
    /// </summary>
    /// <param name="logsProcessingService">Logging service.</param>
    public LogsController(DomainServices.Interfaces.Administration.Logs.ILogsProcessingService logsProcessingService)
    {
        this.logsProcessingService = logsProcessingService;
    }

    /// <summary>
    ///     Generates a zipped archive of all logs within the specified timeframe.
    /// </summary>
    /// <param name="contract">The filter contract.</param>
    /// <returns>Logger action result for download.</returns>
    [HttpGet]
    public async Task<IActionResult> GenerateZippedLogs([FromQuery] RequestForLogsExportContract contract)
    {
        // This is a GET, so the filter contract is bound from the query string.
        var result = await logsProcessingService.GenerateZippedLogs(contract);
        // No download file name is passed, so no name is suggested to the client. Only the zip
        // content type is set.
        return File(result, "application/x-zip-compressed");
    }

    /// <summary>
    ///     Gets current logging settings.
    /// </summary>
    /// <returns>Logging settings.</returns>
    [HttpGet("settings")]
    public async Task<IActionResult> GetSettings()
    {
        var result = await logsProcessingService.GetSettings();
        return Ok(result);
    }

    /// <summary>
    ///     Updates current logging settings.
    /// </summary>
    /// <param name="settings">New settings.</param>
    /// <returns>Updated settings.</returns>
    [HttpPut("settings")]
    public async Task<IActionResult> UpdateSettings(LoggingSettingsContract settings)
    {
        var result = await logsProcessingService.UpdateSettings(settings);
        return Ok(result);
    }
}
