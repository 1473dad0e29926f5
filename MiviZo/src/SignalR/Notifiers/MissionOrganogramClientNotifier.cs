/*
 * Delivers an organogram change to the organogram group of the mission named in the event, on the
 * central web hub.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainModel.ChangeEvents;

using DomainServices.Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;
public class MissionOrganogramClientNotifier : IMissionOrganogramClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    
    private const string group = "/central/mission-organogram";

    public MissionOrganogramClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }
    
    public async Task OrganogramChanged(MissionOrganogramChangedEvent missionOrganogramChangedEvent)
    {
        // For mission M the key is "/central/mission-organogram/M". A client subscribed to a
        // different mission does not receive the event.
        var groupKey = $"{group}/{missionOrganogramChangedEvent.MissionId}";
        
        await HubContext.Clients.Group(groupKey)
            .SendAsync("missionOrganogramChanged", missionOrganogramChangedEvent);
    }
}
