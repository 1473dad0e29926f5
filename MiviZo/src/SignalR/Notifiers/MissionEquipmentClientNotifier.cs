/*
 * Publishes an equipment change to the mission's equipment group. When the mission has a parent,
 * it repeats the change to the parent mission's group as well.
 */
using Microsoft.AspNetCore.SignalR;
using MiviZo.SignalR.SiteFiltering;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;

public class MissionEquipmentClientNotifier : IMissionEquipmentClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    private readonly IRepository<Mission> MissionRepo;
    private const string group = "/central/mission-equipment";

    public MissionEquipmentClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext, IRepository<Mission> missionRepo)
    {
        HubContext = hubContext;
        MissionRepo = missionRepo;
    }

    public async Task MissionEquipmentChanged(ChangeEvents.EquipmentChangedEvent changedEvent)
    {
        var groupKey = $"{group}/{changedEvent.MissionId}";
        await HubContext.Clients.Group(groupKey).SendAsync("missionEquipmentChange", changedEvent);

        // The lookup runs after the first send, so the mission's own group is already notified
        // whatever the lookup returns. A missing mission skips the parent step.
        var mission = await MissionRepo.GetSingleByIdAsync(changedEvent.MissionId);

        if (mission?.ParentMissionId != null)
        {
            // The same event object is rewritten to carry the parent id. Parent clients therefore
            // see their own mission id, and the caller's event keeps the parent id afterwards.
            changedEvent.MissionId = mission.ParentMissionId.Value;
            var parentGroupKey = $"{group}/{mission.ParentMissionId.Value}";
            await HubContext.Clients.Group(parentGroupKey).SendAsync("missionEquipmentChange", changedEvent);
        }
    }
}
