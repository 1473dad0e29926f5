/*
 * Broadcasts mission template changes to one fixed central group with no mission in its key. Every
 * subscriber of "/central/mission-template" gets each change.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainModel.ChangeEvents;

using DomainServices.Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;

public class MissionTemplateChangeClientNotifier : IMissionTemplateChangeClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    
    private const string group = "/central/mission-template";
    
    public MissionTemplateChangeClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task Notify(MissionTemplateChangeEvent changeEvent)
    {
        await HubContext.Clients.Group(group).SendAsync("missionTemplateChange", changeEvent);
    }
}
