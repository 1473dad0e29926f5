/*
 * Broadcasts simulation timer events to one central group on the central web hub. Start or pause
 * state changes and simulation date and time changes use separate client method names.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using MiviZo.SignalR.SiteFiltering;
using Microsoft.AspNetCore.SignalR;


namespace MiviZo.SignalR.Notifiers;

public class SimulationTimerChangeNotifier : ISimulationTimerChangeNotifier
{
  private const string group = "/central/simulation-timer";

  private ITopicHubContext<CentralWebHub> _hubContext;

  public SimulationTimerChangeNotifier(
    ITopicHubContext<CentralWebHub> hubContext)
  {
    _hubContext = hubContext;
  }

  public async Task NotifyAboutStateChange(SimulationTimerChangedEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("simulationTimerStartPauseChanged", changeEvent);
  }

  /// <summary>
  /// This takes the same event type as the state change method, so the method called, not the
  /// payload type, decides which client handler runs.
  /// </summary>
  public async Task NotifyAboutSimulationDateTimeChange(SimulationTimerChangedEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("simulationTimerSimulationDateTimeChanged", changeEvent);
  }
}
