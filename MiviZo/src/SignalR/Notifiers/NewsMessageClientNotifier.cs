/*
 * Tells a mission's news message group that its ticker messages changed.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainServices.Interfaces.Notifiers;

using System;

namespace MiviZo.SignalR.Notifiers;
public class NewsMessageClientNotifier : INewsMessageClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    
    private const string group = "/central/news-messages";

    public NewsMessageClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task SendTickerMessagesChanged(Guid missionId)
    {
        var groupKey = $"{group}/{missionId}";
        
        // No payload is sent, so clients learn only that something changed and must fetch the
        // messages themselves.
        await HubContext.Clients.Group(groupKey)
            .SendAsync("newsMessagesChanged");
    }
}
