using System;
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Contracts.Maps.Alarms.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Forwards briefing alarm changes only to clients subscribed to the mission of the event.
/// </summary>
public class BriefingAlarmChangeClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IBriefingAlarmChangeClientNotifier
{
  private const string group = "/central/briefing-alarm";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(BriefingAlarmChangeEvent changeEvent)
  {
    string groupKey = $"{group}/{changeEvent.MissionId}";

    await _hubContext.Clients.Group(groupKey).SendAsync("briefingAlarmChange", changeEvent);
  }
}
