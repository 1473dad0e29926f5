/*
 * Notifies MissionMapHub clients about map list changes and viewer removals, addressed to a group
 * named by the bare mission id. It also sends CUL overtaking request, approval, denial and
 * cancellation notices to the single user that each notification names.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;

using DomainServices.Contracts.Maps;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Maps.Access;

namespace MiviZo.SignalR.Notifiers;
public class MissionMapClientNotifier: IMissionMapClientNotifier
{
    private readonly ITopicHubContext<MissionMapHub> HubContext;
    
    public MissionMapClientNotifier(ITopicHubContext<MissionMapHub> hubContext)
    {
        HubContext = hubContext;
    }

    /// <summary>
    /// With no map the client gets a bare "mapListChanged" and has to reload the list itself. With
    /// a map, that one status result is sent as the argument.
    /// </summary>
    public async Task SendMapListChanged(Guid missionId, MapStatusResultContract? map = null)
    {
        var hubClients = HubContext.Clients.Group(missionId.ToString());

        if (map is null)
            await hubClients.SendAsync("mapListChanged");
        else
            await hubClients.SendAsync("mapListChanged", map);
    }

    /// <summary>
    /// The whole mission group receives the full list of removed user ids, not only the users who
    /// are losing access.
    /// </summary>
    public async Task SendLostAccessToMapNotification(Guid missionId, Guid mapId, string mapName, IEnumerable<Guid> userIdsToRemove)
    {
        var hubClients = HubContext.Clients.Group(missionId.ToString());
        
        await hubClients.SendAsync("removeViewersFromMap", mapId, mapName, userIdsToRemove);
    }

    /// <summary>
    /// Requires a non-null notification, since its UserId is read directly. The message goes to
    /// every connection of that user.
    /// </summary>
    public async Task SendCulOvertakingRequested(MapEventNotification notification)
    {
        await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("culOvertakingRequested", notification);
    }

    public async Task SendCulOvertakingAllowed(MapEventNotification notification)
    {
        await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("culOvertakingAllowed", notification);
    }

    public async Task SendCulOvertakingDenied(MapEventNotification notification)
    {
        await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("culOvertakingDenied", notification);
    }

    public async Task SendCulOvertakingCanceled(MapEventNotification notification)
    {
        await HubContext.Clients.User(notification.UserId.ToString()).SendAsync("culOvertakingCanceled", notification);
    }
}
