/*
 * Serves as the base for wrappers around another IUserSessionDataContext. Every interface call is
 * forwarded unchanged to the protected inner context, and only DisposeAsync is left to subclasses,
 * which decide whether and when the inner context commits. A subclass either passes the inner
 * context to the public constructor or uses the parameterless one and assigns the field itself
 * before any call. While the field is still null, every forwarded call throws
 * NullReferenceException.
 */
using System.Diagnostics.CodeAnalysis;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services;

[ExcludeFromCodeCoverage]
internal abstract class UserSessionDataContextDecorator : IUserSessionDataContext, IAsyncDisposable
{
    /// <summary>
    /// Not readonly, so that a subclass using the parameterless constructor can pick the inner
    /// context inside its own constructor.
    /// </summary>
    protected IUserSessionDataContext userSessionDataContext;

    public abstract ValueTask DisposeAsync();

    /// <summary>
    /// Lets subclasses construct first and assign userSessionDataContext afterwards.
    /// </summary>
    protected UserSessionDataContextDecorator() {}

    #region IUserSessionDataContext

    public UserSessionDataContextDecorator(IUserSessionDataContext userSessionDataContext)
    {
        this.userSessionDataContext = userSessionDataContext;
    }

    public Task<bool> AddSession(Guid userId, UserSessionData userSessionData)
    {
        return userSessionDataContext.AddSession(userId: userId, userSessionData: userSessionData);
    }

    public bool UpdateSession(Guid userId, UserSessionData userSessionData)
    {
        return userSessionDataContext.UpdateSession(userId, userSessionData);
    }

    public IList<UserSessionData> GetAll()
    {
        return userSessionDataContext.GetAll();
    }

    /// <summary>
    /// Returns whatever the inner context returns; for UserSessionDataContext, that is null for an
    /// unknown user id.
    /// </summary>
    public UserSessionData GetSingle(Guid userId)
    {
        return userSessionDataContext.GetSingle(userId);
    }

    public Task<UserSessionData?> RemoveSession(Guid userId)
    {
        return userSessionDataContext.RemoveSession(userId);
    }

    public async Task PublishSessionEvent(Guid siteId, string clientName)
    {
        await userSessionDataContext.PublishSessionEvent(siteId, clientName);
    }

    public async Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract)
    {
        await userSessionDataContext.PublishMissionAktionEvent(missionAktionEventContract);
    }

    public async Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract)
    {
        await userSessionDataContext.PublishUserRolePermissionChangeEvent(contract);
    }

    public async Task PublishUserRoleReadinessChangeEvent(RoleReadinessChangedEvent roleEvent)
    {
        await userSessionDataContext.PublishUserRoleReadinessChangeEvent(roleEvent);
    }
    #endregion
}
