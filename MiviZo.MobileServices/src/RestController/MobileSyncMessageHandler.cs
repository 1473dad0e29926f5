/*
 * Exposes an authorized POST endpoint at api/msync. It binds the body to Data, hands it to
 * IMobileSyncService.HandleEvent, and returns 200 on success or 500 carrying the service's error
 * text.
 */
using System.Threading.Tasks;
using BraneMex.CXMobile.Services.DeviceSync.Models;
using Common.Logging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Services.Mobile;

namespace MiviZo.Mobile.Services.RestController;

[ApiController]
[Route("api/msync")]
[Authorize]
public class MobileSyncMessageHandler : ControllerBase
{
    private readonly IMobileSyncService _mobileSyncService;

    public MobileSyncMessageHandler(IMobileSyncService mobileSyncService)
    {
        _mobileSyncService = mobileSyncService;
    }

    [HttpPost]
    public async Task<IActionResult> HandleSyncMessage([FromBody] Data message)
    {
        var res = await _mobileSyncService.HandleEvent(message);
        if (res.success)
            return Ok();
        
        return StatusCode(500, $"Failed to process sync message: {res.errorMessage}");
    }
}
