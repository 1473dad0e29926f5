/*
 * Defines storage for UserSessionData keyed by user id, together with publishing of mission,
 * role-permission, readiness and session events. Adding and removing are asynchronous, while
 * updating and reading are synchronous. Implementations are also IAsyncDisposable, so holders
 * should dispose them with await using.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Interfaces;

public interface IUserSessionDataContext : IAsyncDisposable
{
    // ===== Session-CRUD =====
    Task<UserSessionData> RemoveSession(Guid userId);
    Task<bool> AddSession(Guid userId, UserSessionData userSessionData);
    bool UpdateSession(Guid userId, UserSessionData userSessionData);
    IList<UserSessionData> GetAll();
    UserSessionData GetSingle(Guid userId);

    // ===== Pub/Sub =====
    Task PublishMissionAktionEvent(Contracts.MissionAktionEventContract missionAktionEventContract);
    Task PublishUserRolePermissionChangeEvent(Contracts.SetActiveRolesContract contract);
    Task PublishUserRoleReadinessChangeEvent(RoleReadinessChangedEvent roleEvent);
    Task PublishSessionEvent(Guid siteId, string clientName);
}
