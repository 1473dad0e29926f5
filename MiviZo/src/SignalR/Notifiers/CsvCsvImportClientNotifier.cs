using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends CSV import progress to the user who started the import; an event without a user reaches
/// no one.
/// </summary>
public class CsvCsvImportClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : ICsvImportClientNotifier
{
  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task ImportStatusChanged(ImportStatusChangedEvent importStatusChangedEvent)
  {
    if (importStatusChangedEvent.UserId == null)
      return;

    await _hubContext.User(importStatusChangedEvent.UserId.ToString()).SendAsync("csvImportStatusChanged", importStatusChangedEvent);
  }
}
