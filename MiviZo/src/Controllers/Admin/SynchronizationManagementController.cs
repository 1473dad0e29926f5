/*
 * Exposes one authenticated GET endpoint that reports the synchronization system state by awaiting
 * the injected RabbitMQ management service and wrapping its result in a 200 response.
 */
using System.Threading.Tasks;
using DomainServices.Interfaces.Synchronization.RabbitMqManagement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Admin;

/// <summary>
///     Controller for managing administration of synchronization management.
/// </summary>
[Route("api/admin/synchronization-management")]
[ApiController]
[Authorize]
public class SynchronizationManagementController(IRabbitMqManagementService rabbitMqManagementService) : ControllerBase
{
    /// <summary>
    /// This constructor-injected service is the controller's only state, and the single action
    /// calls it directly.
    /// </summary>
    private readonly IRabbitMqManagementService rabbitMqManagementService = rabbitMqManagementService;

    /// <summary>
    ///     Get synchronization state.
    /// </summary>
    [HttpGet("system-state")]
    public async Task<IActionResult> SystemState()
        => Ok(await rabbitMqManagementService.GetSystemState());
}
