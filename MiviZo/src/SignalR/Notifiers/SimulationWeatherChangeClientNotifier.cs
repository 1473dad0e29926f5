/*
 * Broadcasts simulation weather change events to every connection in one shared central group on
 * the central web hub, under the method name simulationWeatherChange.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Internal, so it is visible only within its assembly; other code reaches it through its
/// interface.
/// </summary>
internal class SimulationWeatherChangeClientNotifier :
  ISimulationWeatherChangeClientNotifier
{
  private const string group = "/central/simulation-weather";

  private ITopicHubContext<CentralWebHub> _hubContext;

  public SimulationWeatherChangeClientNotifier(
    ITopicHubContext<CentralWebHub> hubContext)
  {
    _hubContext = hubContext;
  }

  public async Task Notify(SimulationWeatherChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("simulationWeatherChange", changeEvent);
  }
}
