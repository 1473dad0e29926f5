using System.Threading.Tasks;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends CRM task and timeline changes to the clients of the event's mission; shift schedule
/// changes, which belong to no mission, go to the shared shift schedule group.
/// </summary>
public class CrmChangeClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : ICrmChangedNotifier
{
  private const string taskGroup = "/central/crm-task";

  private const string shiftScheduleGroup = "/central/crm-shift-schedule";

  private const string timelineEventGroup = "/central/crm-timeline-event";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public async Task TaskChanged(CrmTaskChangedEvent changeEvent)
  {
    await _hubContext.Clients.Group($"{taskGroup}/{changeEvent.MissionId}").SendAsync("crmTaskChanged", changeEvent);
  }

  public async Task ShiftScheduleChanged()
  {
    await _hubContext.Clients.Group(shiftScheduleGroup).SendAsync("crmShiftScheduleChanged");
  }

  public async Task TimelineEventChaged(CrmTimeLineEventChangedEvent changeEvent)
  {
    await _hubContext.Clients.Group($"{timelineEventGroup}/{changeEvent.MissionId}").SendAsync("crmTimelineEventChanged", changeEvent);
  }
}
