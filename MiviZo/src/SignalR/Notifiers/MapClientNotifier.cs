using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;

using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Maps.Access;

using System.Threading.Tasks;

namespace MiviZo.SignalR.Notifiers;
/// <summary>
/// Implementace notifikačního serervice přes MapHub (SignalR)
/// </summary>
public class MapClientNotifier: IMapClientNotifier
{
    private readonly ITopicHubContext<MapHub> HubContext;
    
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="hubContext"></param>
    public MapClientNotifier(ITopicHubContext<MapHub> hubContext)
    {
        HubContext = hubContext;
    }
    /// <summary>
    /// metoda pro předání notifikace o požadavku na povolení streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendMapOvertakingAllowed(MapEventNotification notification)
    {
        // A null notification or an empty user id is skipped silently; sending to an empty id
        // would reach no user anyway.
        if (notification != null && notification.UserId != Guid.Empty)
        {
            // User targeting resolves through SignalR's user identifier, so the Guid's string form
            // must match how connections are identified.
            await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("mapOvertakingAllowed", notification);
        }
    }
    /// <summary>
    /// metoda pro předání notifikace o zamítnutí požadavku na povolení streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendMapOvertakingDenied(MapEventNotification notification)
    {
        if (notification != null && notification.UserId != Guid.Empty)
        {
            await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("mapOvertakingDenied", notification);
        }
    }
    /// <summary>
    /// metoda pro předání notifikace o zrušení požadavku na povolení streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendMapOvertakingCanceled(MapEventNotification notification)
    {
        if (notification != null && notification.UserId != Guid.Empty)
        {
            await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("mapOvertakingCanceled", notification);
        }
    }
    /// <summary>
    /// metoda pro předání notifikace o požadavku na povolení streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendMapOvertakingRequested(MapEventNotification notification)
    {
        if (notification != null && notification.UserId != Guid.Empty)
        {
            await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("mapOvertakingRequested", notification);
        }
    }
    /// <summary>
    /// metoda pro předání notifikace o odebrán poístupu a streamingu k mapě
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendMapAccessRevoked(MapEventNotification notification)
    {
        if (notification != null && notification.UserId != Guid.Empty)
        {
            // Unlike the other map events, only the map id is sent here, not the whole
            // notification.
            await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("mapAccessRevoked", notification.MapId);
        }
    }

}
