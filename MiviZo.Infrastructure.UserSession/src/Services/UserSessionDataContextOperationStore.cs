/*
 * Buffers session add, update and remove operations in three in-memory lists, each entry stamped
 * with the UTC time it was stored, and hands all of them to the shared session storage as one
 * batch on commit. Event publishing does not use these buffers and goes straight to storage. A
 * single instance's buffers are filled by every context that holds it, so whichever context
 * commits sends all pending operations, and the buffers are empty again afterwards.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Interfaces.Synchronization.Session;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace MiviZo.Infrastructure.UserSession.Services;

public class UserSessionDataContextOperationStore(ISynchronizationSessionDataStorage sharedDataStorage)
    : IUserSessionDataContextOperationStore
{
    private readonly IList<UserSessionDataOperation<Guid>> removeOperations =
        new List<UserSessionDataOperation<Guid>>();

    private readonly IList<UserSessionDataOperation<UserSessionData>> updateOperations =
        new List<UserSessionDataOperation<UserSessionData>>();

    private readonly IList<UserSessionDataOperation<UserSessionData>> addOperations =
        new List<UserSessionDataOperation<UserSessionData>>();

    #region IUserSessionDataContextOperationStore

    /// <inheritdoc />
    public async Task CommitOperations(Guid siteId, bool forceOverride = false)
    {
        // The lists are passed as they are and cleared only after ApplyUserSessionDataOperations
        // completes. If that call throws, the clears are skipped and the operations remain for a
        // later commit.
        var operationsDto = new UserSessionDataOperationsDto(siteId, removeOperations, addOperations, updateOperations);
        
        await sharedDataStorage.ApplyUserSessionDataOperations(operationsDto, forceOverride);

        removeOperations.Clear();
        addOperations.Clear();
        updateOperations.Clear();
    }

    /// <inheritdoc />
    public void StoreAddOperation(Guid userId, UserSessionData userSessionData)
    {
        // userId is not kept; the operation holds only the timestamp and the session data, as in
        // StoreUpdateOperation.
        addOperations.Add(new UserSessionDataOperation<UserSessionData>(DateTime.UtcNow, userSessionData));
    }

    /// <inheritdoc />
    public void StoreUpdateOperation(Guid userId, UserSessionData userSessionData)
    {
        updateOperations.Add(new UserSessionDataOperation<UserSessionData>(DateTime.UtcNow, userSessionData));
    }

    /// <inheritdoc />
    public void StoreRemoveOperation(Guid userId)
    {
        // Remove operations hold the user id and timestamp only.
        removeOperations.Add(new UserSessionDataOperation<Guid>(DateTime.UtcNow, userId));
    }

    /// <inheritdoc />
    public async Task PublishMissionAktionEvent(MissionAktionEventContract missionAktionEventContract)
    {
        await sharedDataStorage.PublishMissionAktionEvent(missionAktionEventContract);
    }

    /// <inheritdoc />
    public async Task PublishSessionEvent(Guid siteId, string clientName)
    {
        await sharedDataStorage.PublishSessionEvent(siteId, clientName);
    }

    /// <inheritdoc />
    public async Task PublishUserRolePermissionChangeEvent(SetActiveRolesContract contract)
    {
        await sharedDataStorage.PublishUserRolePermissionChangeEvent(contract);
    }

    public async Task PublishUserRoleReadinessChangeEvent(Guid siteId, RoleReadinessChangedEvent roleEvent)
    {
        await sharedDataStorage.PublishUserRoleReadinessChangeEvent(siteId, roleEvent);
    }

    #endregion
}
