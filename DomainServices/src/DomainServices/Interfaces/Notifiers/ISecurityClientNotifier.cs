using MiviZo.Infrastructure.UserSession.Models;
using Common;
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Notifiers
{
    /// <summary>
    /// Pushes session and permission changes that clients must act on.
    /// </summary>
    public interface ISecurityClientNotifier
    {
        /// <summary>
        /// validAccessTokenHash is passed along with the logout request and message; without it no
        /// session of the user is kept.
        /// </summary>
        Task ForceUserLogout(Guid userId, ClientMessage clientMessage, string validAccessTokenHash = null);

        /// <summary>
        /// Force user to exit specific mission that he is currently in
        /// </summary>
        /// <param name="userId">User ID to notify</param>
        /// <param name="missionId">Mission ID to exit from</param>
        /// <param name="clientMessage">Message to show to user</param>
        Task ForceExitFromMission(Guid userId, Guid missionId, ClientMessage clientMessage);

        /// <summary>
        /// allowToLogout defaults to false.
        /// </summary>
        Task ForceUserPermissionChange(Guid userId, MissionRolesTakeoverContract userRemoved, bool allowToLogout = false);

        /// <summary>
        /// Reports a change in role readiness.
        /// </summary>
        Task UserRoleReadinessChange(RoleReadinessChangedEvent readinessChange);

        /// <summary>
        /// Broadcasts changed role assignments for a mission.
        /// </summary>
        Task MissionRolesChanged(MissionRolesChangedContract missionRolesChangedContract);
    }
}
