/*
 * Limits how many maps of the current mission a user may hold at once as the recorded current
 * user. The check is skipped inside a synchronization handler scope. Any failure throws
 * ForbiddenOperationException, and callers run VerfiyOpenMapsLimit before opening another map.
 */
using Common.Exceptions;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Security;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Maps.Access;

public class OpenMapLimitService : IOpenMapLimitService
{
    private const int OPENED_MAP_LIMIT = 10;
    private readonly IUserSessionManager userSessionManager;
    private readonly IMapSessionManager mapSessionManager;
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;

    public OpenMapLimitService(IUserSessionManager userSessionManager, IMapSessionManager mapSessionManager, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    {
        this.userSessionManager = userSessionManager;
        this.mapSessionManager = mapSessionManager;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
    }

    public async Task VerfiyOpenMapsLimit()
    {
        if (!synchronizationHandlerScopeProvider.CheckIfInHandlerScope())
        {
            UserSessionContract currentUser = await userSessionManager.GetCurrentUserSession();
            // The count is per mission, so a session without a current mission cannot be checked
            // and is refused.
            if (currentUser.CurrentMissionId == null)
            {
                throw new ForbiddenOperationException();
            }

            // Only existing current-user entries whose holder is this user are counted. For
            // example, a user holding ten maps gets 10 >= 10, which throws, so ten is the most
            // they can hold before another open is refused.
            int openedMapsByUser = (await mapSessionManager.GetMissionMapsCurrentUsers(currentUser.CurrentMissionId.Value)).Count(x => x is ExistingMapCurrentUserContract existingMapCurrentUser && existingMapCurrentUser.CurrentUserId == currentUser.UserId);
            if (openedMapsByUser >= OPENED_MAP_LIMIT)
            {
                throw new ForbiddenOperationException();
            }
        }
    }
}
