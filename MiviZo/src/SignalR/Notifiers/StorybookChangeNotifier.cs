/*
 * Handles storybook changes by first invalidating cached storybook item query results, then
 * broadcasting the change to one central storybook group.
 */
using System;
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Contracts.Simulation;
using DomainServices.Interfaces.Notifiers;
using Interfaces.CommonServices;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class StorybookChangeNotifier(
  ITopicHubContext<CentralWebHub> hubContext,
  ICacheService cacheService) : IStorybookChangeNotifier
{
  private const string group = "/central/storybook";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;
  private ICacheService _cacheService = cacheService;

  public async Task Notify(StorybookChangeEvent changeEvent)
  {
    // This runs before the send, so the cache for this result and filter pair has already been
    // told to invalidate before clients hear of the change. The current UTC tick count is passed
    // as its argument.
    _cacheService.InvalidateCache<GetStorybookItemsResultContract, GetStorybookItemsFilterContract>(DateTime.UtcNow.Ticks);
    await _hubContext.Clients.Group(group).SendAsync("storybookChange", changeEvent);
  }
}
