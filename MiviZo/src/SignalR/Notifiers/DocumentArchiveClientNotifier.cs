using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends document archive changes to the shared document archive group.
/// </summary>
public class DocumentArchiveClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : IDocumentArchiveClientNotifier
{
  private const string group = "/central/document-archive";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task DocumentArchiveChanged(DocumentArchiveChangedEvent changedEvent)
  {
    await _hubContext.Clients.Group(group).SendAsync("documentArchiveChanged", changedEvent);
  }
}
