/*
 * Keeps the latest active-roles info per mission id in a static concurrent dictionary, so every
 * instance shares one history for the process lifetime. Save overwrites any earlier entry, and Get
 * returns null for an unknown mission.
 */
using System.Collections.Concurrent;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace MiviZo.Infrastructure.UserSession.Security.Sessions
{
    public class ActiveRoleInMissionHistoryProvider : IActiveRoleInMissionHistoryProvider
    {
        private static readonly ConcurrentDictionary<Guid, ActiveRolesInfoContract> history = new();

        public ActiveRolesInfoContract Get(Guid missionId)
        {
            return history.TryGetValue(missionId, out var result) ? result : null;
        }

        public void Save(Guid missionId, ActiveRolesInfoContract activeRolesInfo)
        {
            history.AddOrUpdate(missionId, activeRolesInfo, (_, _) => activeRolesInfo);
        }
    }
}
