using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends changes in which messages exist to the shared message existence group; each kind of
/// change has its own client-side handler name.
/// </summary>
public class MessageExistenceClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IMessageExistenceClientNotifier
{
  private const string group = "/central/message-existence";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(MessageExistenceChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("messageExistenceChange", changeEvent);
  }

  public async Task Notify(MessageExistenceWithStatusChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("messageExistenceWithStatusChange", changeEvent);
  }

  public async Task Notify(ExternalMessageWithoutMissionExistenceChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("externalMessageWithoutMissionExistenceChange", changeEvent);
  }

  public async Task Notify(NotViewedExternalMessageWithoutMissionExistenceChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("notViewedExternalMessageWithoutMissionExistenceChange", changeEvent);
  }

  public async Task Notify(ActiveRoleInMissionChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group($"{group}/{changeEvent.MissionId}").SendAsync("activeRoleInMissionChange", changeEvent);
  }
}
