/*
 * Sends a mission sharing change to the share group of the given mission on the central web hub.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainModel.ChangeEvents;

using DomainServices.Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;
public class MissionShareChangeClientNotifier : IMissionShareChangeNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    
    private const string group = "/central/mission-share";
    
    public MissionShareChangeClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }
    
    /// <summary>
    /// The group is built from the missionId argument, not from the event, so the caller decides
    /// which mission's subscribers are told.
    /// </summary>
    public async Task SharingChanged(Guid missionId, MissionShareChangeEvent changeEvent)
    {
        var groupKey = $"{group}/{missionId}";

        var hubClients = HubContext.Clients.Group(groupKey);
        
        await hubClients.SendAsync("sharingChanged", changeEvent);
    }
}
