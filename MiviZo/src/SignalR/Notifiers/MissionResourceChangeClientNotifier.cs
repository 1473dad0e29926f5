/*
 * Sends a mission resource change to several central web hub groups. These are the general group,
 * the mission's group, its parent's group, the department group when the acting user's department
 * tree includes the station, and the station cockpit group. The event object is changed between
 * sends.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using Common.Enums.EntityEnums;

using DomainModel.ChangeEvents;
using DomainModel.Entitites;

using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Security.Sessions;

using Framework.DataAccess.DataContext.Repositories;

namespace MiviZo.SignalR.Notifiers;
public class MissionResourceChangeClientNotifier : IMissionResourceChangeClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    private readonly IUserSessionManager UserSessionManager;
    private readonly IUsersDepartmentsSubservice UsersDepartmentsSubservice;
    private readonly IRepository<Mission> MissionRepo;

    private const string group = "/central/mission-resource";

    public MissionResourceChangeClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext, IUserSessionManager userSessionManager, IUsersDepartmentsSubservice usersDepartmentsSubservice, IRepository<Mission> missionRepo)
    {
        HubContext = hubContext;
        UserSessionManager = userSessionManager;
        UsersDepartmentsSubservice = usersDepartmentsSubservice;
        MissionRepo = missionRepo;
    }

    public async Task MissionResourceChanged(MissionResourceChangedEvent changedEvent)
    {
        var missionGroupKey = $"{group}/{changedEvent.MissionId}";
        // This one call covers both the general resource group and this mission's own group.
        await HubContext.Clients.Groups(group, missionGroupKey).SendAsync("missionResourceChanged", changedEvent);

        var mission = await MissionRepo.GetSingleByIdAsync(changedEvent.MissionId);

        if (mission != null && mission.ParentMissionId.HasValue)
        {
            // From this point the event carries the parent id. The department and cockpit sends
            // below therefore also report the parent mission whenever one exists.
            changedEvent.MissionId = mission.ParentMissionId.Value;
            var parentMissionGroupKey = $"{group}/{mission.ParentMissionId}";
            await HubContext.Clients.Group(parentMissionGroupKey).SendAsync("missionResourceChanged", changedEvent);
        }
        
        // Departmental department group
        if (changedEvent.DepartmentStationId != null)
        {
            var currentUserSession = await UserSessionManager.GetCurrentUserSession();
            // The department set comes from the session of the user making the change: their
            // current department plus its children. The department group is notified only when the
            // station lies in that set.
            var departments = await UsersDepartmentsSubservice.GetIdOfCurrentDepartmentWithItsChildren(currentUserSession);
            if (departments.Contains(changedEvent.DepartmentStationId.Value))
            {
                var departmentGroupKey = $"{group}/department/{changedEvent.DepartmentStationId}";
                
                await HubContext.Clients.Group(departmentGroupKey)
                    .SendAsync("missionResourceChanged", changedEvent);
            }
            // cockpit stanice
            var stationCockpit = $"{group}/departmentStationId/{changedEvent.DepartmentStationId}";
            // Cockpit clients always receive the event marked as a delete, whatever action the
            // caller set. The caller's event object also keeps Delete afterwards.
            changedEvent.ActionType = ActionTypeEnum.Delete;
            await HubContext.Clients.Group(stationCockpit)
                .SendAsync("missionResourceChanged", changedEvent);
        }
    }
}
