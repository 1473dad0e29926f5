/*
 * Stores and reads the active-role id snapshot recorded for a mission, keyed by mission id.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using System;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface IActiveRoleInMissionHistoryProvider
    {
        ActiveRolesInfoContract Get(Guid missionId);
        void Save(Guid missionId, ActiveRolesInfoContract activeRolesInfo);

    }
}
