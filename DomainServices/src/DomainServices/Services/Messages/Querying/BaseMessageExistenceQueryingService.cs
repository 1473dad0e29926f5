/*
 * Gives message-existence querying services a shared access check against the current user session
 * and a step that narrows a user's active roles to those an existence filter asks about.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Exceptions;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Security;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Messages.Querying;

public abstract class BaseMessageExistenceQueryingService(IUserSessionManager userSessionManager)
{
    protected readonly IUserSessionManager userSessionManager = userSessionManager;

    /// <summary>
    /// Throws ForbiddenOperationException unless the current session has roleId as an active role
    /// and is currently in missionId; the role is checked first, so a session failing both checks
    /// fails on the role.
    /// </summary>
    protected async Task CheckAccess(Guid roleId, Guid missionId)
    {
        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        if (!currentUserSession.HasActiveRole(roleId))
        {
            throw new ForbiddenOperationException();
        }

        if (!currentUserSession.IsCurrentlyInMission(missionId))
        {
            throw new ForbiddenOperationException();
        }
    }

    /// <summary>
    /// Returns activeRoles unchanged for a plain filter; for the specific-roles subtype it keeps a
    /// role only if its RoleId is listed in RolesIds and its DepartmentId equals
    /// DepartmentStationId. The result is a deferred query and is evaluated when enumerated.
    /// </summary>
    protected IEnumerable<UserActiveRoleContract> GetActiveRolesToCheck(IEnumerable<UserActiveRoleContract> activeRoles, MessageExistenceFilterContract filter)
    {
        if (filter is MessageExistenceForSpecificRolesFilterContract filterForSpecRoles)
        {
            return activeRoles
                .Where(x => filterForSpecRoles.RolesIds.Contains(x.RoleId) && x.DepartmentId == filterForSpecRoles.DepartmentStationId);
        }

        return activeRoles;
    }
}
