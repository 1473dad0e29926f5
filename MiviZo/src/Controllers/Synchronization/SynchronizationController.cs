/*
 * Exposes the synchronization endpoints under api/synchronization, through which a client and a
 * master exchange role information, pings, state and session data via the synchronization facade.
 * Every action except master-state skips the single-user-session filter, and only sync-role allows
 * anonymous callers. The two POST actions parse the raw body with Newtonsoft.Json instead of
 * relying on model binding, and session-sync also serializes its reply with Newtonsoft.Json.
 */
using System.Text;
using MiviZo.Attributes.Authorization;
using MiviZo.Attributes.Synchronization;
using Common.Attributes.UserSessions;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace MiviZo.Controllers.Synchronization;

[SynchronizationController]
[ApiController]
[Route("api/synchronization")]
[IgnoreLicenseIsValidFilter]
public class SynchronizationController(ISynchronizationFacade synchronizationFacade) : Controller
{
    //takes the role of the request (master or client)
    [IgnoreSingleUserSessionFilter]
    [AllowAnonymous]
    [HttpGet("sync-role")]
    public IActionResult GetSyncEndpointRole()
    {
        // Returns the role information directly and needs no authenticated user.
        return Ok(synchronizationFacade.GetSynchronizationRoleInfo());
    }
    
    [IgnoreSingleUserSessionFilter]
    [HttpGet("client")]
    public IActionResult GetClientData()
    {
        return Ok(synchronizationFacade.GetSynchronizationClientInfo());
    }

    [IgnoreSingleUserSessionFilter]
    [HttpGet("is-any-offline-connectivity-checker-failed-result-recently")]
    public async Task<IActionResult> IsAnyOfflineConnectivityCheckerFailedResultRecently()
    {
        return Ok(await synchronizationFacade.HasAnyClientConnectionFailedRecently());
    }
    
    [IgnoreSingleUserSessionFilter]
    [HttpGet("master")]
    public async Task<IActionResult> GetMasterData()
    {
        return Ok(await synchronizationFacade.GetSynchronizationMasterInfo());
    }
    
    //A call from the client to check if it is has access to the master
    [IgnoreSingleUserSessionFilter]
    [HttpGet("ping")]
    [ApplicationModule(Common.Enums.ApplicationModuleEnum.Sync)]
    public async Task<OkResult> Ping([FromQuery] string clientName)
    {
        // Awaited before Ok, so a failing ping surfaces as an error rather than a 200.
        await synchronizationFacade.HandleSynchronizationPing(clientName);
        return Ok();
    }
    
    [IgnoreSingleUserSessionFilter]
    [HttpPost("state-sync")]
    public async Task<IActionResult> StateSynchronization()
    {
        // The reader leaves Request.Body open when disposed, detects the encoding from a byte
        // order mark and falls back to UTF-8 when there is none, and uses a 1024 buffer size.
        using var reader = new StreamReader(Request.Body, Encoding.UTF8, true, 1024, true);
        var request = await reader.ReadToEndAsync();
        // An empty body deserializes to null, which is passed to the facade as it is.
        var model = JsonConvert.DeserializeObject<SynchronizationClientStateContract>(request);
        await synchronizationFacade.StateSynchronization(model);
        
        return Ok();
    }
    
    [IgnoreSingleUserSessionFilter]
    [HttpPost("session-sync")]
    public async Task<IActionResult> SessionSynchronization()
    {
        using var reader = new StreamReader(Request.Body, Encoding.UTF8, true, 1024, true);
        var request = await reader.ReadToEndAsync();
        var model = JsonConvert.DeserializeObject<SessionSynchronizationContract>(request);
        var sessionContract = await synchronizationFacade.SessionSynchronization(model);
        
        // The reply is serialized by Newtonsoft and sent through Content, which labels it
        // text/plain because no content type is given.
        return Content(JsonConvert.SerializeObject(sessionContract));
    }

    /// <summary>
    /// This is the only action here without IgnoreSingleUserSessionFilter.
    /// </summary>
    [HttpGet("master-state")]
    public async Task<IActionResult> GetMasterSynchronizationState()
    {
        return Ok(await synchronizationFacade.GetSynchronizationMasterState());
    }
    
    [IgnoreSingleUserSessionFilter]
    [HttpGet("synchronization-client-mode")]
    public IActionResult GetSynchronizationClientMode()
    {
        return Ok(synchronizationFacade.GetSynchronizationClientMode());
    }
    
    /// <summary>
    /// Takes no body, so the facade alone decides the new client mode.
    /// </summary>
    [IgnoreSingleUserSessionFilter]
    [HttpPatch("synchronization-client-mode")]
    public async Task<IActionResult> ChangeSynchronizationClientMode()
    {
        await synchronizationFacade.ChangeSynchronizationClientMode();
        return Ok();
    }
}
