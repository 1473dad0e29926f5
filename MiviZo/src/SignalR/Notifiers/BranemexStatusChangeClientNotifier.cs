using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends the gateway status to every client of the shared status group.
/// </summary>
public class BranemexStatusChangeClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IBranemexStatusChangeClientNotifier
{
  private const string group = "/central/branemex-status";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(BranemexStatusChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("branemexStatusChange", changeEvent);
  }
}
