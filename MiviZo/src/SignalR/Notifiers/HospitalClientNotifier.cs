using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends hospital changes to the shared hospital group; the event names the landmark objects
/// that changed.
/// </summary>
public class HospitalClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IHospitalClientNotifier
{
  private const string group = "/central/hospital";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task HospitalChanged(HospitalChangedEvent changedEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("hospitalChanged", changedEvent);
  }
}
