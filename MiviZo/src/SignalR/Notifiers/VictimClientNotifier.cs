/*
 * Broadcasts victim changes to the central web hub group of the affected mission and, when that
 * mission has a parent, to the parent mission's group too. A null event or an empty mission id is
 * logged as a warning and nothing is sent. The mission is loaded only after the first send, so a
 * mission missing from the repository still gets its own broadcast but no parent forwarding.
 */
using System;
using System.Threading.Tasks;
using MiviZo.SignalR.Abstracts;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.ChangeEvents;
using DomainModel.Entitites;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace MiviZo.SignalR.Notifiers;

public class VictimClientNotifier(
  ITopicHubContext<CentralWebHub> hubContext,
  IRepository<Mission> missionRepo,
  IHubSubscriptionStore subscriptionStore,
  ILogger<VictimClientNotifier> logger) : IVictimClientNotifier
{
  private const string group = "/central/victims";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;
  private IRepository<Mission> _missionRepo = missionRepo;
  private ILogger<VictimClientNotifier> _logger = logger;

  public async Task VictimsChanged(VictimChangedEvent changedEvent)
  {
    if (changedEvent == null)
    {
      _logger.LogWarning("VictimsChanged called with null event.");
      return;
    }

    if (changedEvent.MissionId == Guid.Empty)
    {
      _logger.LogWarning("VictimsChanged called with empty MissionId.");
      return;
    }

    var groupKey = $"{group}/{changedEvent.MissionId}";

    await _hubContext.Clients.Group(groupKey).SendAsync("victimsChange", changedEvent);

    var mission = await _missionRepo.GetSingleByIdAsync(changedEvent.MissionId);
    if (mission == null)
    {
      _logger.LogWarning("Mission not found for VictimsChanged. MissionId={MissionId}",
        changedEvent.MissionId);

      return;
    }

    if (mission is { ParentMissionId: not null })
    {
      // The copy keeps ActionType and VictimIds and swaps only MissionId, so parent subscribers
      // see the same change under their own mission key.
      var parentEvent = new VictimChangedEvent { MissionId = mission.ParentMissionId.Value, ActionType = changedEvent.ActionType, VictimIds = changedEvent.VictimIds };
      groupKey = $"{group}/{parentEvent.MissionId}";

      await _hubContext.Clients.Group(groupKey).SendAsync("victimsChange", parentEvent);
    }
  }
}
