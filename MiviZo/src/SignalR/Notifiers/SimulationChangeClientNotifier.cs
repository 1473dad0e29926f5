/*
 * Broadcasts simulation changes and simulation duration changes to one shared central simulation
 * group on the central web hub.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class SimulationChangeClientNotifier :
  ISimulationChangeClientNotifier
{
  private const string group = "/central/simulation";

  private ITopicHubContext<CentralWebHub> _hubContext;

  public SimulationChangeClientNotifier(
    ITopicHubContext<CentralWebHub> hubContext
  )
  {
    _hubContext = hubContext;
  }

  public async Task Notify(SimulationChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("simulationsChange", changeEvent);
  }

  /// <summary>
  /// This overload is chosen by event type. Both overloads share the group but use different client
  /// method names, so clients tell the two events apart by method name.
  /// </summary>
  public async Task Notify(SimulationDurationChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("simulationDurationChange", changeEvent);
  }
}
