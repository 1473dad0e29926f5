/*
 * Builds the acting user for message operations from the current session, copying user, role and
 * department station ids only when a session exists and its user is not an Administrator.
 */
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Sessions;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

/// <summary>
/// Provides the current user session for message operations
/// </summary>
internal class MessageOperatingUserProvider : IMessageOperatingUserProvider
{
    private readonly IUserSessionManager userSessionManager;

    public MessageOperatingUserProvider(IUserSessionManager userSessionManager)
    {
        this.userSessionManager = userSessionManager;
    }

    /// <inheritdoc/>
    public async Task<MessageOperatingUserContract> Get()
    {
        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        // Both a missing session and an Administrator session give a contract whose three ids are
        // all null.
        var isCurrentUserReal = currentUserSession != null && currentUserSession.UserType != global::Common.Enums.EntityEnums.TypeOfUserEnum.Administrator;

        var userId = isCurrentUserReal ? currentUserSession.UserId : (System.Guid?)null;
        var roleId = isCurrentUserReal ? currentUserSession.CurrentRoleId : (System.Guid?)null;
        var departmentStationId = isCurrentUserReal ? currentUserSession.DepartmentStationId : (System.Guid?)null;

        // Arguments go in role, user, department station order, which differs from the order the
        // values are read above.
        return new MessageOperatingUserContract(roleId, userId, departmentStationId);
    }
}
