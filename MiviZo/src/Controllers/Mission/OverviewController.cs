/*
 * Serves the message overview of missions under api/missions/overview. The form and
 * sender-receiver lookups call the overview service directly, while the message list goes through
 * the cache service, which gets the filter and a delegate that calls the overview service. Each
 * action requires the Messages_Overview right, and no class-level license feature applies here.
 */
using MiviZo.Attributes.Authorization;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Overview;
using DomainServices.Interfaces.Mission;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.Controllers.Mission;

[Route("api/missions/overview")]
public class OverviewController : Controller
{
    private readonly IOverviewService overviewService;
    private readonly ICacheService cacheService;
    public OverviewController(IOverviewService overviewService, ICacheService cacheService)
    {
        this.overviewService = overviewService;
        this.cacheService = cacheService;
    }

    [HttpGet("form")]
    [HasAnyActiveRight(PermissionRightsEnum.Messages_Overview, PermissionRightsEnum.Messages_Overview)]
    public async Task<IActionResult> GetForm()
    {
        return Ok(await overviewService.GetForm());
    }

    /// <summary>
    /// isMultiMission defaults to false when the query omits it and is passed to the service with
    /// the route's missionId.
    /// </summary>
    [HttpGet("{missionId:guid}/sender-receiver")]
    [HasAnyActiveRight(PermissionRightsEnum.Messages_Overview, PermissionRightsEnum.Messages_Overview)]
    public async Task<IActionResult> GetSenderAndReceiver([FromRoute] Guid missionId, [FromQuery] bool isMultiMission = false)
    {
        return Ok(await overviewService.GetSenderAndReceiver(missionId, isMultiMission));
    }

    [HttpPost("messages")]
    [HasAnyActiveRight(PermissionRightsEnum.Messages_Overview, PermissionRightsEnum.Messages_Overview)]
    public async Task<IActionResult> GetMessages([FromBody] OverviewFilterContract filter)
    {
        // The lambda captures filter, so GetMessages runs only when FromCache invokes it and does
        // not run on every request.
        var result = await cacheService.FromCache<GetOverviewMessagesContract, OverviewFilterContract>(
            filter,
            () => overviewService.GetMessages(filter));
        return Ok(result);
    }
}
