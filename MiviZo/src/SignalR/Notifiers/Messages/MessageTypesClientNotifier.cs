/*
 * Broadcasts message type change events to every connection in one fixed central group on the
 * central web hub, under the client method name messageTypesChange.
 */
using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainServices.Contracts.Messages.Types;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Notifiers.Messages;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers.Messages;

public class MessageTypesClientNotifier : IMessageTypesClientNotifier
{

  /// <summary>
  /// Clients must join this exact group name to receive the broadcast.
  /// </summary>
  private const string Group = "/central/message-types";

  private readonly ITopicHubContext<CentralWebHub> _hubContext;

  public MessageTypesClientNotifier(ITopicHubContext<CentralWebHub> hubContext)
  {
    _hubContext = hubContext;
  }

  public async Task Notify(MessageTypeChangeEvent changeEvent)
  {
    await _hubContext.Clients.Group(Group).SendAsync("messageTypesChange", changeEvent);
  }
}
