/*
 * Forwards a mission checklist state change to the connections subscribed to that mission's
 * checklist group on the central web hub.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainServices.Interfaces.Notifiers;
using DomainServices.Contracts.Mission.CheckLists;

namespace MiviZo.SignalR.Notifiers;
public class MissionCheckListClientNotifier: IMissionCheckListClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    
    private const string group = "/central/mission-checklist";
    
    public MissionCheckListClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task CheckListChanged(MissionCheckListStateChangedEvent changeEvent)
    {
        // The key is the base group plus the mission id, so mission M gives
        // "/central/mission-checklist/M". Clients must join that exact string to receive it.
        var groupKey = $"{group}/{changeEvent.MissionId}";
        
        await HubContext.Clients.Group(groupKey)
            .SendAsync("missionCheckListChanged", changeEvent);
    }
}
