using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Contracts.Messages.ReceiversAndSenders.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends the new receivers and senders of a mission to that mission's clients.
/// </summary>
public class AvailableMessageReceiversAndSendersClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IAvailableMessageReceiversAndSendersClientNotifier
{
  private const string group = "/central/message-receivers-senders";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task Notify(AvailableMessageReceiversAndSendersChangeEvent changeEvent)
  {
    string groupKey = $"{group}/{changeEvent.MissionId}";

    await _hubContext.Clients.Group(groupKey).SendAsync("availableMessageReceiversAndSendersChange", changeEvent);
  }
}
