using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends changes of ELS missions to the one shared ELS mission group.
/// </summary>
public class ElsMissionChangeClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IElsMissionChangeClientNotifier
{
  private const string group = "/central/els-mission";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(MissionChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("elsMissionChange", changeEvent);
  }
}
