/*
 * Admits an authorized SignalR connection to a map's live feed only after the mapId query
 * parameter parses as a Guid and the map hub service grants the current user access, then records
 * the pairing of connection and map in the map object subscriber service. Any failed check sends a
 * connectionRefused message with a reason to the caller before aborting. On disconnect the pairing
 * is removed by connection id, so AddConnection and RemoveConnection bracket the lifetime of each
 * accepted connection.
 */
using MiviZo.SignalR.Abstracts;
using DomainServices.Interfaces.Maps;
using DomainServices.Services.Maps;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;

namespace MiviZo.SignalR.Hubs;

[Authorize]
public class MapHub : TopicHub
{
    private readonly IMapHubService _mapHubService;

    private readonly IMapObjectHubSubscriberService _mapObjectHubSubscriberService;

    public MapHub(IMapHubService mapHubService, IHubSubscriptionStore store, IMapObjectHubSubscriberService mapObjectHubSubscriberService) : base(store)
    {
        _mapHubService = mapHubService;
        _mapObjectHubSubscriberService = mapObjectHubSubscriberService;
    }

    /// <summary>
    /// Retrieves the mapId query string parameter value, and registers the connection for that map.
    /// </summary>
    public override async Task OnConnectedAsync()
    {
       
        // The base connect logic runs first, so it has already run even for connections that are
        // refused below.
        await base.OnConnectedAsync();

        var httpContext = Context.GetHttpContext();
        if (httpContext is null)
        {
            await AbortConnection("Not available.");
            return;
        }

        var mapIdQueryStringKey = "mapId";
        if (!httpContext.Request.Query.TryGetValue(mapIdQueryStringKey, out StringValues mapIdParams))
        {
            await AbortConnection($"Query string parameter '{mapIdQueryStringKey}' is required.");
            return;
        }

        // Only the first value counts when mapId is repeated; for example ?mapId=a&mapId=b uses a.
        var mapIdParamValue = mapIdParams.First()!;

        if (!Guid.TryParse(mapIdParamValue, out Guid mapId))
        {
            await AbortConnection($"Query string parameter '{mapIdQueryStringKey}' has invalid value.");
            return;
        }

        if (!await _mapHubService.CanUserConnectToMapHubAsync(mapId))
        {
            await AbortConnection($"User does not have enough permission to connect.");
            return;
        }

        // Reached only when every check above passed; the entry is keyed by connection id, the
        // same key used for removal on disconnect.
        _mapObjectHubSubscriberService.AddConnection(Context.ConnectionId, mapId);

    }

    public override Task OnDisconnectedAsync(Exception? exception)
    {
        _mapObjectHubSubscriberService.RemoveConnection(Context.ConnectionId);

        base.OnDisconnectedAsync(exception);
        return Task.CompletedTask;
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
