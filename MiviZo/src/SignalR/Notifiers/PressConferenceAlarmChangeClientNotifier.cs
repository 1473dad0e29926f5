/*
 * Sends press conference alarm changes only to the central web hub group of the mission they
 * belong to, so other missions' clients do not receive them.
 */
using System;
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Contracts.Maps.Alarms.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class PressConferenceAlarmChangeClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IPressConferenceAlarmChangeClientNotifier
{
  private const string group = "/central/press-conference-alarm";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(PressConferenceAlarmChangeEvent changeEvent)
  {
    // For a MissionId of abc, the key is /central/press-conference-alarm/abc.
    string groupKey = $"{group}/{changeEvent.MissionId}";

    await _hubContext.Clients.Group(groupKey).SendAsync("pressConferenceAlarmChange", changeEvent);
  }
}
