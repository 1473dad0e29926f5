/*
 * Declares a store that queues per-user remove, add and update operations on session data, commits
 * them for one site, and publishes session, mission action, role permission and role readiness
 * events.
 */
using System;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Interfaces;

public interface IUserSessionDataContextOperationStore
{
    void StoreRemoveOperation(Guid userId);
    void StoreAddOperation(Guid userId, UserSessionData userSessionData);
    void StoreUpdateOperation(Guid userId, UserSessionData userSessionData);
    /// <summary>
    /// Unlike the synchronous Store methods, committing is asynchronous and scoped to one site id;
    /// forceOverride defaults to false.
    /// </summary>
    Task CommitOperations(Guid siteId, bool forceOverride = false);
    Task PublishSessionEvent(Guid siteId, string clientName);
    Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract);
    Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract);
    Task PublishUserRoleReadinessChangeEvent(Guid siteId, RoleReadinessChangedEvent roleEvent);
}
