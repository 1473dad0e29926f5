using MiviZo.SignalR.Abstracts;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;

namespace MiviZo.SignalR.Hubs;

/// <summary>
/// Serves maps with markers that belongs to certain mission.
/// </summary>
[Authorize]
public class MissionMapHub : TopicHub
{
    private readonly IMapHubService _mapHubService;

    public MissionMapHub(IMapHubService mapHubService,IHubSubscriptionStore store) : base(store)
    {
        _mapHubService = mapHubService;
    }

    /// <summary>
    /// Retrieves the missionId query string parameter value, and adds it to a SignalR group where map mission object update notifications will be sent to.
    /// </summary>
    public override async Task OnConnectedAsync()
    {
        // Unlike MapHub, refusals here close the connection without sending a reason.
        await base.OnConnectedAsync();
        var httpContext = Context.GetHttpContext();
        if (httpContext is null)
        {
            Context.Abort();
            return;
        }
        var missionIdQueryStringKey = "missionId";
        if (!httpContext.Request.Query.TryGetValue(missionIdQueryStringKey, out StringValues missionIdParams))
        {
            Context.Abort();
            return;
        }
        var missionIdParamValue = missionIdParams.First()!;
        if (!Guid.TryParse(missionIdParamValue, out Guid missionId))
        {
            Context.Abort();
            return;
        }

        if (!await _mapHubService.CanUserConnectToMissionMapHubAsync(missionId))
        {
            Context.Abort();
            return;
        }

        // The group name is the bare mission id, with no prefix, so it can clash with other groups
        // named by an id on the same hub.
        await Groups.AddToGroupAsync(Context.ConnectionId, missionId.ToString());

    }
}
