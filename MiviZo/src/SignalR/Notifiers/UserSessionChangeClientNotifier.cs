/*
 * Broadcasts user session change events to every connection in one shared central user session
 * group on the central web hub, under the method name userSessionChanged.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class UserSessionChangeClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IUserSessionChangeClientNotifier
{
  private const string group = "/central/user-session";
  
  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(UserSessionChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("userSessionChanged", changeEvent);
  }
}
