/*
 * Places each authorized connection in a SignalR group named after the Guid given in the missionId
 * query parameter, once the map hub service confirms the user may connect to that mission's map
 * hub. Any failed step aborts the connection without telling the client why.
 */
using MiviZo.SignalR.Abstracts;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Hubs;

/// <summary>
/// Groups connections by mission for stream layer requests.
/// </summary>
[Authorize]
public class StreamRequestHub : TopicHub
{
    private readonly IMapHubService _mapHubService;

    public StreamRequestHub(IMapHubService mapHubService, IHubSubscriptionStore store) : base(store)
    {
        _mapHubService = mapHubService;
    }

    /// <summary>
    /// Retrieves the missionId query string parameter value, and adds the connection to a SignalR group named after that mission.
    /// </summary>
    public override async Task OnConnectedAsync()
    {
        await base.OnConnectedAsync();
        var httpContext = Context.GetHttpContext();
        if (httpContext is null)
        {
            Context.Abort();
            return;
        }
        var missionIdQueryStringKey = "missionId";

        if (!httpContext.Request.Query.TryGetValue(missionIdQueryStringKey, out var missionIdParams))
        {
            Context.Abort();
            return;
        }

        // An exception thrown while parsing, checking permission or joining the group is caught
        // and ends in an abort, so the connect handler itself does not fail.
        try
        {
            var missionIdValue = missionIdParams.First()!;
            if (!Guid.TryParse(missionIdValue, out Guid missionId))
            {
                Context.Abort();
                return;
            }

            if (!await _mapHubService.CanUserConnectToMissionMapHubAsync(missionId))
            {
                Context.Abort();
                return;
            }

            // The group name is the Guid's default string form, so senders must use the same
            // format to reach these connections.
            var groupName = missionId.ToString();

            await Groups.AddToGroupAsync(Context.ConnectionId, groupName);

        }
        catch (Exception)
        {
            Context.Abort();

            return;
        }
    }
}
