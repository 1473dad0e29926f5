/*
 * Sends a synchronization refresh signal with a null payload to each listed user on the central
 * web hub, one user at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class SynchronizationRefreshClientNotifier(ITopicHubContext<CentralWebHub> hubContext)
  : ISynchronizationRefreshClientNotifier
{
  private const string group = "/central/synchronization-refresh";
  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;


  public async Task SendSynchronizationRefreshNotification(List<Guid> users)
  {
    // Each send is awaited before the next, so a failing send stops the remaining users; an empty
    // list sends nothing.
    foreach (var user in users)
    {
      await _hubContext.User(user.ToString()).SendAsync("synchronization-refresh", null);
    }
  }
}
