using MiviZo.SignalR.Abstracts;
using DomainServices.Interfaces.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;

namespace MiviZo.SignalR.Hubs;

/// <summary>
/// Delivers map stream layer updates to subscribed clients.
/// </summary>
[Authorize]
public class MapStreamHub : TopicHub
{
    private readonly IMapHubService _mapHubService;

    public MapStreamHub(IMapHubService mapHubService, IHubSubscriptionStore store) : base(store)
    {
        _mapHubService = mapHubService;
    }

    private const string MapIdQueryStringKey = "mapId";

    /// <summary>
    /// Retrieves the mapId query string parameter value, and adds the connection to the current stream group of that map.
    /// </summary>
    public override async Task OnConnectedAsync()
    {
    
        await base.OnConnectedAsync();

        // Assumes an HTTP context is present; a null one throws here instead of refusing the
        // connection.
        var httpContext = Context.GetHttpContext()!;

        if (!httpContext.Request.Query.TryGetValue(MapIdQueryStringKey, out StringValues mapIdParams))
        {
            await AbortConnection($"Query string parameter '{MapIdQueryStringKey}' is required.");
            return;
        }

        var mapIdParamValue = mapIdParams.First()!;

        if (!Guid.TryParse(mapIdParamValue, out Guid mapId))
        {
            await AbortConnection($"Query string parameter '{MapIdQueryStringKey}' has invalid value.");
            return;
        }

        if (!await _mapHubService.CanUserConnectToMapStreamHubAsync(mapId))
        {
            await AbortConnection($"User does not have enough permission to connect or stream is not available.");
            return;
        }


        // The key is read once at connect, so the connection stays in this group even if the map's
        // current stream group changes later.
        string groupKey = _mapHubService.GetCurrentMapStreamGroupKey(mapId);

        await Groups.AddToGroupAsync(Context.ConnectionId, groupKey);
    }

    public override async Task OnDisconnectedAsync(Exception? exception)
    {
        await base.OnDisconnectedAsync(exception);
    }

    /// <summary>
    /// Notifies caller that connection is being closed, and aborts connection.
    /// </summary>
    private async Task AbortConnection(string reason)
    {
        await Clients.Caller.SendAsync("connectionRefused", reason);
        Context.Abort();
    }



}
