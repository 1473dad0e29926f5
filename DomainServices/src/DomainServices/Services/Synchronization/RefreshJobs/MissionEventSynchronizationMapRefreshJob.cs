/*
 * Notifies users on a mission's maps that they should refresh after a map synchronization event.
 * ProcessEvent first asks the map session manager whether any map of the mission has a current
 * user. Only then does Execute load the maps' current stream users and pass their distinct user
 * ids to the refresh notifier.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization.RefreshJobbers;
using DomainServices.Security;

namespace DomainServices.Services.Synchronization.RefreshJobs;

public class MissionEventSynchronizationMapRefreshJob : IMissionEventSynchronizationRefreshJob
{
    private readonly IMapSessionManager mapSessionManager;
    private readonly ISynchronizationRefreshClientNotifier synchronizationRefreshClientNotifier;

    public MissionEventSynchronizationMapRefreshJob(IMapSessionManager mapSessionManager,
        ISynchronizationRefreshClientNotifier synchronizationRefreshClientNotifier)
    {
        this.mapSessionManager = mapSessionManager;
        this.synchronizationRefreshClientNotifier = synchronizationRefreshClientNotifier;
    }

    public async Task Execute(Guid missionId)
    {
        // Only ExistingMapCurrentUserContract entries carry a CurrentUserId, so other entries are
        // dropped. Distinct means a user present on two maps gets one notification.
        var usersToNotify = (await mapSessionManager.GetMissionMapsCurrentStreamUsers(missionId))
            .Where(x => x is ExistingMapCurrentUserContract).Cast<ExistingMapCurrentUserContract>().Select(x=> x.CurrentUserId).Distinct().ToList();

        await synchronizationRefreshClientNotifier.SendSynchronizationRefreshNotification(usersToNotify);
    }

    public async Task ProcessEvent(BaseMissionSynchronizationEvent missionEvent)
    {
        if (await ShouldBeRunning(missionEvent))
        {
            await Execute(missionEvent.MissionId);
        }
    }

    public SynchronizationEventCategory[] GetSynchronizationEventCategories()
    {
        // The request handler runs a job only for events whose category is in this array, so only
        // Mission_Maps events reach ProcessEvent here.
        return [SynchronizationEventCategory.Mission_Maps];
    }

    public async Task<bool> ShouldBeRunning(BaseMissionSynchronizationEvent missionEvent)
    {
        // This check uses the maps' current users, while Execute notifies the stream users. If no
        // map reports a current user, nobody is notified.
        return (await mapSessionManager.GetMissionMapsCurrentUsers(missionEvent.MissionId)).Any(a=>a.HasCurrentUser);
    }
}
