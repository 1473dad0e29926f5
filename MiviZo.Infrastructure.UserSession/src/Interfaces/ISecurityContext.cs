/*
 * Describes the authenticated caller: identity, user type, department station, resource and
 * allowed roles, plus settable connection details and the access token. Among the read-only
 * values, only the current role can change, through UpdateCurrentRoleId. UserSessionData's
 * constructor copies most of these values into a session.
 */
using BraneMex.Enums;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace MiviZo.Infrastructure.UserSession.Interfaces
{
    public interface ISecurityContext
    {
        Guid UserId { get; }
        string UserName { get; }
        Guid? CurrentRoleId { get; }
        DateTime CreateDate { get; }
        Guid? DepartmentStationId { get; }
        Guid? ResourceId { get; }
        IEnumerable<Guid> AvailableRoles { get; }
        bool IsAuthenticated { get; }
        TypeOfUserEnum TypeOfUser { get; }
        AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; }

        string SynchronizationClientName { get; set; }
        string ConnectedServerName { get; set; }
        bool IsActiveDirectorySynchronizationClient { get; set; }

        void UpdateCurrentRoleId(Guid? roleId);
        AgentTypeEnum? BranemexAgentType { get; }

        string AccessToken { get; set; }
    }
}
