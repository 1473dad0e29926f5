/*
 * Pushes mission change and mission lock events to one fixed central mission group. No mission id
 * is part of the group key, so a subscriber receives events for every mission.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainModel.ChangeEvents;

using DomainServices.Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;
public class MissionChangeClientNotifier : IMissionChangeClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;

    private const string group = "/central/mission";

    public MissionChangeClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task Notify(MissionChangeEvent changeEvent)
    {
        await HubContext.Clients.Group(group).SendAsync("missionChange", changeEvent);
    }

    /// <summary>
    /// Lock events go to the same group as change events but use their own client method name.
    /// </summary>
    public async Task Notify(MissionLockEvent lockEvent)
    {
        await HubContext.Clients.Group(group).SendAsync("missionLock", lockEvent);
    }
}
