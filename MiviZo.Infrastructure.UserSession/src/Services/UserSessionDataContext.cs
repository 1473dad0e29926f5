/*
 * Gives read and write access to one site's snapshot of user sessions, keyed by user id, and
 * records each successful add, update or remove in the injected operation store. Recorded
 * operations are passed on only when DisposeAsync commits them for the snapshot's site, so callers
 * must dispose the context (for example with await using) for changes to be applied. The publish
 * methods skip the buffer and forward events to the store at once.
 */
using System.Diagnostics.CodeAnalysis;
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Interfaces;
using MiviZo.Infrastructure.UserSession.Models;

namespace MiviZo.Infrastructure.UserSession.Services;

[ExcludeFromCodeCoverage]
public class UserSessionDataContext : IUserSessionDataContext, IAsyncDisposable
{
    private readonly SitedUserSessionDataSnapshot sitedUserSessionDataSnapshot;
    private readonly IUserSessionDataContextOperationStore userSessionDataContextOperationStore;
    private readonly IHttpContextEndpointMetadataUtilityService httpContextEndpointMetadataUtilityService;

    public UserSessionDataContext(SitedUserSessionDataSnapshot sitedUserSessionDataSnapshot,
        IUserSessionDataContextOperationStore userSessionDataContextOperationStore,
        IHttpContextEndpointMetadataUtilityService httpContextEndpointMetadataUtilityService)
    {
        this.sitedUserSessionDataSnapshot = sitedUserSessionDataSnapshot;
        this.userSessionDataContextOperationStore = userSessionDataContextOperationStore;
        this.httpContextEndpointMetadataUtilityService = httpContextEndpointMetadataUtilityService;
    }

    #region IUserSessionDataContext

    /// <summary>
    /// A remove operation is recorded only when TryRemove actually removed an entry; for an unknown
    /// user id the method returns null and records nothing.
    /// </summary>
    public async Task<UserSessionData?> RemoveSession(Guid userId)
    {
        UserSessionData? removed;

        var successfullyRemoved = sitedUserSessionDataSnapshot.CurrentUserSessionContext.TryRemove(userId, out removed);

        if (successfullyRemoved)
        {
            userSessionDataContextOperationStore.StoreRemoveOperation(userId);
        }

        return removed;
    }

    public bool UpdateSession(Guid userId, UserSessionData userSessionData)
    {
        var successfullyUpdated = sitedUserSessionDataSnapshot.CurrentUserSessionContext.TryUpdate(userId,
            userSessionData, userSessionData);

        if (successfullyUpdated)
        {
            userSessionDataContextOperationStore.StoreUpdateOperation(userId, userSessionData);
        }

        return successfullyUpdated;
    }

    /// <summary>
    /// A false result means an entry for userId already exists; the existing data stays in place
    /// and no add operation is recorded.
    /// </summary>
    public async Task<bool> AddSession(Guid userId, UserSessionData userSessionData)
    {
        var result = sitedUserSessionDataSnapshot.CurrentUserSessionContext.TryAdd(userId, userSessionData);

        if (result)
        {
            var missionAktionEventContract = new MissionAktionEventContract
            {
                SetActiveRolesContract = new SetActiveRolesContract
                {
                    IsMobileSession = userSessionData.IsMobileSession,
                    UserId = userId,
                    SiteId = userSessionData.SiteId.Value
                },
                SynchronizationClientName = userSessionData.SynchronizationClientName,
                Type = ActionTypeEnum.ChangeRoleSubstitution,
                UserId = userId,
                IsForStarting = false,
                Destination = "",
                SiteId = userSessionData.SiteId.Value
            };

            userSessionDataContextOperationStore.StoreAddOperation(userId, userSessionData);
        }

        return result;
    }

    /// <summary>
    /// ToList copies the values, so sessions added or removed later do not change the returned
    /// list, though its elements are the same session objects held in the snapshot.
    /// </summary>
    public IList<UserSessionData> GetAll()
    {
        return sitedUserSessionDataSnapshot.CurrentUserSessionContext.Values.ToList();
    }

    public UserSessionData? GetSingle(Guid userId)
    {
        // For an unknown user id, TryGetValue leaves found at its default, so null is returned.
        sitedUserSessionDataSnapshot.CurrentUserSessionContext.TryGetValue(userId, out var found);
        return found;
    }

    /// <summary>
    /// Commits everything buffered in the injected store under this snapshot's SiteId. If another
    /// context holds the same store instance, its buffered operations are committed here too, under
    /// this site's id.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await userSessionDataContextOperationStore.CommitOperations(siteId: sitedUserSessionDataSnapshot.SiteId);
    }

    public async Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract)
    {
        await userSessionDataContextOperationStore.PublishMissionAktionEvent(missionAktionEventContract);
    }

    public async Task PublishSessionEvent(Guid siteId, string clientName)
    {
        await userSessionDataContextOperationStore.PublishSessionEvent(siteId, clientName);
    }

    public async Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract)
    {
        await userSessionDataContextOperationStore.PublishUserRolePermissionChangeEvent(contract);
    }

    /// <summary>
    /// Unlike the other publish methods, this one takes the site id from the snapshot rather than
    /// from the caller.
    /// </summary>
    public async Task PublishUserRoleReadinessChangeEvent(RoleReadinessChangedEvent roleEvent)
    {
        await userSessionDataContextOperationStore.PublishUserRoleReadinessChangeEvent(
            sitedUserSessionDataSnapshot.SiteId, roleEvent);
    }

    #endregion
}
