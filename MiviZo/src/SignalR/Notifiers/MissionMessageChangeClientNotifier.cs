/*
 * Invalidates the cached overview message and storybook results for a message change, then
 * broadcasts the change to the fixed central mission message group.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using DomainModel.ChangeEvents;

using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Overview;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Notifiers;

using Interfaces.CommonServices;

namespace MiviZo.SignalR.Notifiers;

public class MissionMessageChangeClientNotifier : IMissionMessageChangeNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    private readonly ICacheService CacheService;
    
    private const string group = "/central/mission-message";

    public MissionMessageChangeClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext, ICacheService cacheService)
    {
        HubContext = hubContext;
        CacheService = cacheService;
    }

    public async Task Notify(MissionMessageChangeEvent changeEvent)
    {
        // Both caches are cleared under the event's invalidation key before clients are told. A
        // client that reloads on "messagesChange" is therefore not served the entries cleared
        // here.
        CacheService.InvalidateCache<GetOverviewMessagesContract, OverviewFilterContract>(changeEvent.CacheInvalidationKey);
        CacheService.InvalidateCache<GetStorybookItemsResultContract, GetStorybookItemsFilterContract>(changeEvent.CacheInvalidationKey);
        await HubContext.Clients.Group(group).SendAsync("messagesChange", changeEvent);
    }
}
