/*
 * Sends a mission damage change event to the damage group of the mission it names, on the central
 * web hub.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainModel.ChangeEvents;

using DomainServices.Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;
public class MissionDamageClientNotifier : IMissionDamageClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    
    private const string group = "/central/mission-damage";

    public MissionDamageClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task DamageChanged(MissionDamageChangedEvent damageChangeEvent)
    {
        // Only connections that joined "/central/mission-damage/{MissionId}" receive it, and the
        // event's MissionId alone decides which group that is.
        var groupKey = $"{group}/{damageChangeEvent.MissionId}";
        
        await HubContext.Clients.Group(groupKey)
            .SendAsync("missionDamageChanged", damageChangeEvent);
    }
}
