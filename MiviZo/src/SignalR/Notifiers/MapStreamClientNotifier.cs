using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;

using DomainServices.Contracts.Maps.Events;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;
/// <summary>
/// Implementace notifikačního servicu pro MapStreamHub
/// </summary>
public class MapStreamClientNotifier: IMapStreamClientNotifier
{
    private readonly ITopicHubContext<MapStreamHub> HubContext;
    private readonly IMapHubService MapHubService;
    
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="hubContext"></param>
    /// <param name="mapHubService"></param>
    public MapStreamClientNotifier(ITopicHubContext<MapStreamHub> hubContext, IMapHubService mapHubService)
    {
        HubContext = hubContext;
        MapHubService = mapHubService;
    }
    /// <summary>
    /// metoda pro předání notifikace o updatu mapy
    /// </summary>
    /// <param name="mapId"></param>
    /// <param name="events"></param>
    /// <returns></returns>
    public async Task SendMapUpdated(Guid mapId, IEnumerable<BaseMapEventContract> events)
    {
        // The stream group key comes from the map hub service, so it reflects whatever stream is
        // current for this map, not a fixed string.
        var groupKey = MapHubService.GetCurrentMapStreamGroupKey(mapId);
        // Events are sent as a batch together with the map id, as two handler arguments.
        await HubContext.Clients.Group(groupKey).SendAsync("mapUpdated", mapId, events);
    }
    /// <summary>
    /// metoda pro předání notifikace o ukončení streamingu mapy
    /// </summary>
    /// <param name="mapId"></param>
    /// <returns></returns>
    public async Task SendStreamEnded(Guid mapId)
    {
        var groupKey = MapHubService.GetCurrentMapStreamGroupKey(mapId);
        await HubContext.Clients.Group(groupKey).SendAsync("streamEnded", mapId);
    }
}
